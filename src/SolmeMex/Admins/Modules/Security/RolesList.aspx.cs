/*
 * Lists the non-system roles in a repeater and deletes a role when a row's Delete command posts
 * back. On first load, languages are read into LangList and the grid is bound. A delete looks up
 * the role by the command argument, removes and saves it, then rebinds so the list shows the
 * current rows. Each step opens its own short-lived context.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins.Modules.Security
{
    using Language = BelvaNor_Lib.EF.Language;

    public partial class RolesList : System.Web.UI.Page
    {
        public int dbContextTimeout = 1200;

        /// <summary>
        /// Filled only on the first request. Fields do not survive between requests, so it is null
        /// on postbacks.
        /// </summary>
        public List<Language> LangList;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                using (BGEntities db = new BGEntities())
                {
                    db.Database.CommandTimeout = dbContextTimeout;
                    db.Configuration.AutoDetectChangesEnabled = false;
                    db.Configuration.ValidateOnSaveEnabled = false;
                    LangList = db.Languages.Select(l => l).ToList();
                }
                FillGrid();
            }           
        }

        protected void FillGrid()
        {
            using (BGEntities db = new BGEntities())
            {
                db.Database.CommandTimeout = dbContextTimeout;
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.ValidateOnSaveEnabled = false;

                // Only roles with IsSystemRole false are bound, so rows, and their Delete
                // commands, exist only for non-system roles.
                List<CustomerRole> lst = db.CustomerRoles.Where(u => u.IsSystemRole == false).ToList();
                

                Repeater_RolesList.DataSource = lst;
                Repeater_RolesList.DataBind();
            }
        }

        protected void Repeater_RolesList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                using (BGEntities db = new BGEntities())
                {
                    // The command argument is expected to hold the role id as something
                    // Convert.ToInt32 accepts.
                    int id = Convert.ToInt32(e.CommandArgument);
                    CustomerRole role = db.CustomerRoles.Where(p => p.Id == id).FirstOrDefault();
                    db.CustomerRoles.Remove(role);                    
                    db.SaveChanges();
                    // Page_Load skips binding on postbacks, so this rebind is what removes the
                    // deleted row from the rendered list.
                    FillGrid();
                }
            }
        } 

    }
}
