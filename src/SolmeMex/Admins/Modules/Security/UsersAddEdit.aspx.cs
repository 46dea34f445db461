/*
 * Handles an admin page that creates or edits a customer account. On the first load, an "id" query
 * value puts the page in edit mode: the customer is loaded into the form, the id is stored in
 * HF_UserID, and the password panel is hidden until Btn_ChangePass_Click reveals it. On submit,
 * BtnSubmit_Click rejects a username already used by another account that has a non-Customer role.
 * Otherwise it saves the names, email, flags and lowercased username. It stores a new encrypted
 * password only when the password panel is visible.
 */
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Security;
using SolmeMex.Admins.Usercontrols.Security;
using System;
using System.Linq;

namespace SolmeMex.Admins.Modules.Security
{
    public partial class UsersAddEdit : System.Web.UI.Page
    {
        protected SecurityMenu SecurityMenu;
        /// <summary>
        /// This value is applied to Database.CommandTimeout, which is measured in seconds, so 1200
        /// allows queries up to 20 minutes.
        /// </summary>
        public int dbContextTimeout = 1200;

        #region Page Load

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                using (BGEntities DB = new BGEntities())
                {
                    #region languages

                    var _Language = DB.Languages.ToList();

                    #endregion languages
                    // An id in the query string switches the page to edit mode; HF_UserID keeps it
                    // across the postback for BtnSubmit_Click.
                    if (Request.QueryString["id"] != null)
                    {
                        HF_UserID.Value = Request.QueryString["id"];

                        int UserID = Convert.ToInt32(HF_UserID.Value);

                        DB.Database.CommandTimeout = dbContextTimeout;
                        // These settings apply only to this read-only context, which loads data
                        // into the form and saves nothing.
                        DB.Configuration.AutoDetectChangesEnabled = false;
                        DB.Configuration.ValidateOnSaveEnabled = false;
                        var UserData = DB.Customers.Where(u => u.Id == UserID).FirstOrDefault();

                        TxtFirstNameL1.Text = UserData.FirstName;
                        TxtLastNameL1.Text = UserData.LastName;
                        TxtEmail.Text = UserData.Email;
                        // bool.ToString gives "True" or "False", so the dropdown values must use
                        // those strings; Convert.ToBoolean parses them back on submit.
                        DdlIsActive.SelectedValue = UserData.Active.ToString();
                        DdlIsAdmin.SelectedValue = UserData.IsAdmin.ToString();
                        DdlChangePassNextLogin.SelectedValue = UserData.ChangePassNextLogin.ToString();
                        TxtUserName.Text = UserData.Username;
                        Page.Title = "Edit User | " + TxtFirstNameL1.Text + " " + TxtLastNameL1.Text;

                        // When editing, the password stays hidden and unchanged unless the admin
                        // clicks Btn_ChangePass.
                        Btn_ChangePass.Visible = true;
                        Panel_Password.Visible = false;
                    }
                    else
                    {
                        Page.Title = "New User ";

                        Btn_ChangePass.Visible = false;
                        Panel_Password.Visible = true;
                    }
                }
            }
        }

        #endregion Page Load

        protected void Btn_ChangePass_Click(object sender, EventArgs e)
        {
            // Submit reads Panel_Password.Visible, so showing the panel here decides whether the
            // next save replaces the password.
            Panel_Password.Visible = true;
            Btn_ChangePass.Visible = false;
        }

        #region Button Submit

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            using (BGEntities DB = new BGEntities())
            {
                DB.Database.CommandTimeout = dbContextTimeout;

                // A non-empty HF_UserID means edit mode, set by Page_Load from the query string.
                if (HF_UserID.Value != "") //Edit User
                {
                    int UserID = Convert.ToInt32(HF_UserID.Value);
                    // The username is compared case-insensitively against other accounts only, and
                    // only those with at least one role other than Customer count; a plain
                    // customer with the same name does not block it.
                    if (DB.Customers.Where(c => c.Id != UserID && c.Username.ToLower() == TxtUserName.Text.ToLower() && c.Customer_CustomerRole_Mapping.Where(w => w.CustomerRole_Id != (int)BelvaNor_Lib.Customers.Customer.CustomerRoleEnum.Customer).Any()).Any())
                    {
                        // The duplicate-username warning runs on the client when the page is
                        // rendered again; the form keeps its entered values.
                        Page.ClientScript.RegisterStartupScript(GetType(), "script", "MessageShow('Username used please try another username');", true);
                    }
                    else
                    {
                        var UserData = DB.Customers.Where(u => u.Id == UserID).FirstOrDefault();
                        UserData.FirstName = TxtFirstNameL1.Text;
                        UserData.LastName = TxtLastNameL1.Text;
                        UserData.Email = TxtEmail.Text.ToLower();
                        UserData.Active = Convert.ToBoolean(DdlIsActive.SelectedValue);
                        UserData.IsAdmin = Convert.ToBoolean(DdlIsAdmin.SelectedValue);
                        UserData.ChangePassNextLogin = Convert.ToBoolean(DdlChangePassNextLogin.SelectedValue);
                        // Usernames and emails are stored lowercased, which fits the lowercased
                        // comparison in the uniqueness check.
                        UserData.Username = TxtUserName.Text.ToLower();

                        if (Panel_Password.Visible == true)
                        {
                            // The existing salt is reused, or an empty string when none is stored,
                            // and the username as typed is passed to EncryptPassword.
                            UserData.Password = UserProfileManager.EncryptPassword(TxtUserName.Text, TxtPassword.Text, UserData.PasswordSalt ?? string.Empty);
                        }
                        Btn_ChangePass.Visible = true;
                        Panel_Password.Visible = false;

                        DB.SaveChanges();
                        DB.Dispose();
                        // Redirecting after a save prevents a browser refresh from posting the
                        // form again.
                        Response.Redirect("/Admins/Modules/Security/UsersList");
                    }
                }
                else
                {
                    if (DB.Customers.Where(c => c.Username.ToLower() == TxtUserName.Text.ToLower() && c.Customer_CustomerRole_Mapping.Where(w => w.CustomerRole_Id != (int)BelvaNor_Lib.Customers.Customer.CustomerRoleEnum.Customer).Any()).Any())
                    {
                        Page.ClientScript.RegisterStartupScript(GetType(), "script", "MessageShow('Username used please try another username');", true);
                    }
                    else
                    {
                        var UserData = new Customer();
                        UserData.CustomerGuid = Guid.NewGuid();
                        UserData.FirstName = TxtFirstNameL1.Text;
                        UserData.LastName = TxtLastNameL1.Text;
                        UserData.Email = TxtEmail.Text.ToLower();
                        UserData.Active = Convert.ToBoolean(DdlIsActive.SelectedValue);
                        UserData.IsAdmin = Convert.ToBoolean(DdlIsAdmin.SelectedValue);
                        UserData.Deleted = false;
                        UserData.IsSystemAccount = false;
                        UserData.ChangePassNextLogin = Convert.ToBoolean(DdlChangePassNextLogin.SelectedValue);
                        UserData.Username = TxtUserName.Text.ToLower();
                        // Each new account gets its own random GUID string as its salt, stored
                        // next to the encrypted password so later edits can reuse it.
                        string passwordSalt = Guid.NewGuid().ToString();
                        UserData.Password = UserProfileManager.EncryptPassword(TxtUserName.Text, TxtPassword.Text, passwordSalt);
                        UserData.PasswordSalt = passwordSalt;
                        UserData.CreatedOnUtc = DateTime.Now;
                        UserData.LastActivityDateUtc = DateTime.Now;

                        Btn_ChangePass.Visible = true;
                        Panel_Password.Visible = false;

                        DB.Customers.Add(UserData);
                        DB.SaveChanges();
                        DB.Dispose();
                        Response.Redirect("/Admins/Modules/Security/UsersList");
                    }
                }
            }
        }

        #endregion Button Submit
    }
}
