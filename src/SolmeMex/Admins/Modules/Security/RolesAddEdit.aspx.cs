/*
 * Adds a role or renames an existing one. On first load, an id in the query string is copied into
 * the hidden field, and that role's name fills the textbox and page title. Without an id, the page
 * is titled as a new role. On submit, the hidden field decides the action: a value updates that
 * role, and an empty one inserts a new role. Either way the trimmed textbox text is saved and the
 * user is sent to the roles list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Security;

namespace SolmeMex.Admins.Modules.Security
{
    using Language = BelvaNor_Lib.EF.Language;

    public partial class RolesAddEdit : System.Web.UI.Page
    {
        /// <summary>
        /// Command timeout in seconds, set on each context this page opens.
        /// </summary>
        public int dbContextTimeout = 1200;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Runs only on the first request, so the posted textbox text and hidden field value
            // are not overwritten by database values on submit.
            if (!IsPostBack)
            {
                using (BGEntities db = new BGEntities())
                {
                    db.Database.CommandTimeout = dbContextTimeout;
                    db.Configuration.AutoDetectChangesEnabled = false;
                    db.Configuration.ValidateOnSaveEnabled = false;
                    List<Language> lst = db.Languages.ToList();


                    if (Request.QueryString["id"] != null)
                    {
                        // The hidden field carries the id to BtnSubmit_Click, for example ?id=5
                        // stores "5" and submit then updates role 5. The id must be numeric and
                        // name an existing role.
                        HF_RoleID.Value = Request.QueryString["id"];
                        int RoleID = Convert.ToInt32(HF_RoleID.Value);
                        CustomerRole RoleInfo = db.CustomerRoles.Where(u => u.Id == RoleID).FirstOrDefault();
                        TxtRoleName.Text = RoleInfo.Name;                       
                        this.Page.Title = "Edit Role | " + TxtRoleName.Text;
                    }
                    else
                    {
                        this.Page.Title = "New Role ";
                    }

                }
            }
        }


        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {
                db.Database.CommandTimeout = dbContextTimeout;                

                // Empty means the page was opened without an id, so a new role is inserted.
                if (HF_RoleID.Value != "")
                {
                    int RoleID = Convert.ToInt32(HF_RoleID.Value);
                    CustomerRole UpRole = db.CustomerRoles.Where(u => u.Id == RoleID).FirstOrDefault();
                    // The entity is tracked and automatic change detection is left on here, so
                    // SaveChanges sees the new name.
                    UpRole.Name = TxtRoleName.Text.Trim();                    
                    db.SaveChanges();

                    db.Dispose();
                    Response.Redirect("/Admins/Modules/Security/RolesList");
                }
                else
                {
                    CustomerRole AddRole = new CustomerRole();
                    AddRole.Name = TxtRoleName.Text.Trim();                    
                    db.CustomerRoles.Add(AddRole);
                    db.SaveChanges();

                    db.Dispose();
                    Response.Redirect("/Admins/Modules/Security/RolesList");
                }                
            }
        }
 
    }
}
