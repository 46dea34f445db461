/*
 * Lets an administrator assign users to a role through two list boxes: Lst_All holds users without
 * a role and Lst_Selected holds the chosen role's users. Page_Load binds the roles first because
 * both user lists depend on DdlRoles.SelectedValue, and a role change reloads both lists.
 * Submitting replaces all of the role's user mappings with the user ids posted for Lst_Selected,
 * then reloads both lists.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BelvaNor_Lib.EF;
using System.Collections.Generic;
using BelvaNor_Lib.Security;
using System.Web.Services;
using System.Web.Script.Serialization;
using Newtonsoft.Json;

namespace SolmeMex.Admins.Modules.Security
{
    public partial class UserInRole : Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // FillRoles must run first because FillRoleUsers reads the role the drop-down
                // selects by default after binding, which is its first item.
                FillRoles();
                FillAllUsers();
                FillRoleUsers();
            }
        }

        protected void FillRoles()
        {
            using (BGEntities db = new BGEntities())
            {
                db.Database.CommandTimeout = 1200;
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.ValidateOnSaveEnabled = false;

                // Roles with Id 3 and 4 are not offered.
                List<CustomerRole> Lst = db.CustomerRoles.Where(u => u.Id != 3&u.Id != 4).ToList();
                DdlRoles.DataTextField = "Name";
                DdlRoles.DataValueField = "Id";
                DdlRoles.DataSource = Lst;
                DdlRoles.DataBind();
                db.Dispose();
            }
        }

        protected void FillAllUsers()
        {
            using (BGEntities db = new BGEntities())
            {

                Lst_All.Items.Clear();
                db.Database.CommandTimeout = 1200;
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.ValidateOnSaveEnabled = false;

                // Collects the customer ids that hold any role other than 3 or 4; a customer can
                // appear more than once.
                List<int> UsersInRoleList = db.Customer_CustomerRole_Mapping.Where(ur => ur.CustomerRole_Id != 3 & 
                                                                         ur.CustomerRole_Id != 4).Select(ur => ur.Customer_Id).ToList();

                // A user counts as available only if the view's CustomerRole_Id is null and the id
                // is not in that list, so anyone already in another offered role is hidden here.
                List<V_Customers> UsersList = db.V_Customers.Where(c=> c.CustomerRole_Id==null&!UsersInRoleList.Contains(c.Id)).ToList();
                
                Lst_All.DataTextField = "UserFullName";
                Lst_All.DataValueField = "Id";
                Lst_All.DataSource = UsersList;
                Lst_All.DataBind();                
                db.Dispose();
            }
        }

        protected void FillRoleUsers()
        {
            using (BGEntities db = new BGEntities())
            {
                Lst_Selected.Items.Clear();
                db.Database.CommandTimeout = 1200;
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.ValidateOnSaveEnabled = false;

                int RoleID = Convert.ToInt32(DdlRoles.SelectedValue);
                

                // These are the ids mapped to the chosen role; the Contains below becomes an IN
                // list in the generated SQL.
                List<int> UsersInRoleList = db.Customer_CustomerRole_Mapping.Where(ur => ur.CustomerRole_Id == RoleID).Select(ur => ur.Customer_Id).ToList();

                List<V_Customers> UsersList = db.V_Customers.Where(c=> UsersInRoleList.Contains(c.Id)).ToList();
                
                Lst_Selected.DataTextField = "UserFullName";
                Lst_Selected.DataValueField = "Id";
                Lst_Selected.DataSource = UsersList;
                Lst_Selected.DataBind();
                db.Dispose();
            }
        }

        protected void DdlRoles_SelectedIndexChanged(object sender, EventArgs e)
        {            
            FillAllUsers();
            FillRoleUsers();
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {
                db.Database.CommandTimeout = 1200;
                int RoleID = Convert.ToInt32(DdlRoles.SelectedValue);

                //Remove all User
                List<Customer_CustomerRole_Mapping> lstRole = db.Customer_CustomerRole_Mapping.Where(u => u.CustomerRole_Id == RoleID).ToList();

                db.Customer_CustomerRole_Mapping.RemoveRange(lstRole);
                db.SaveChanges();


                //Add New User
                List<Customer_CustomerRole_Mapping> lstNewRoleUser = new List<Customer_CustomerRole_Mapping>();

                // The raw posted form value is read instead of Lst_Selected.Items, so only options
                // selected in the browser at submit count. Several values arrive joined by commas,
                // so "12,57" yields two mappings.
                string selectedValues = Request.Form[Lst_Selected.UniqueID];

                Lst_Selected.Items.Clear();

                // With nothing posted, the role is left with no users, because the removal above
                // is already saved.
                if(!string.IsNullOrEmpty(selectedValues))
                {
                    foreach (string selectedValue in selectedValues.Split(','))
                    {
                        Customer_CustomerRole_Mapping NewRoleUser = new Customer_CustomerRole_Mapping();
                        NewRoleUser.CustomerRole_Id = RoleID;
                        // A non-numeric value throws FormatException here, after the old mappings
                        // are already gone.
                        NewRoleUser.Customer_Id = Convert.ToInt32(selectedValue);
                        // AddedBy is always stored as 0.
                        NewRoleUser.AddedBy = 0;
                        NewRoleUser.DateAdded = DateTime.Now;
                        lstNewRoleUser.Add(NewRoleUser);
                    }
                }                

                db.Customer_CustomerRole_Mapping.AddRange(lstNewRoleUser);
                db.SaveChanges();                
                db.Dispose();

                // Both lists are rebuilt from the database so the page shows the saved state.
                FillAllUsers();
                FillRoleUsers();
            }
        }

        /// <summary>
        /// Performs the same reload as DdlRoles_SelectedIndexChanged.
        /// </summary>
        protected void DdlRoles_SelectedIndexChanged1(object sender, EventArgs e)
        {
            FillAllUsers();
            FillRoleUsers();
        }
    }
}
