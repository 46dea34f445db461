namespace SolmeMex.Admins.Modules.Security
{
    public partial class UsersAddEdit
    {
        protected global::System.Web.UI.WebControls.Label lblFirstNameL1;
        protected global::System.Web.UI.WebControls.TextBox TxtFirstNameL1;
        protected global::System.Web.UI.WebControls.Label lblLastNameL1;
        protected global::System.Web.UI.WebControls.TextBox TxtLastNameL1;
        protected global::System.Web.UI.WebControls.Label lblEmail;
        protected global::System.Web.UI.WebControls.TextBox TxtEmail;
        protected global::System.Web.UI.WebControls.Label lblUserName;
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;
        protected global::System.Web.UI.WebControls.Label lblIsActive;
        protected global::System.Web.UI.WebControls.DropDownList DdlIsActive;
        protected global::System.Web.UI.WebControls.Label lblIsAdmin;
        protected global::System.Web.UI.WebControls.DropDownList DdlIsAdmin;
        protected global::System.Web.UI.WebControls.Label lblChangePassNextLogin;
        protected global::System.Web.UI.WebControls.DropDownList DdlChangePassNextLogin;
        protected global::System.Web.UI.WebControls.Panel Panel_Password;
        protected global::System.Web.UI.WebControls.Label lblPassword;
        protected global::System.Web.UI.WebControls.TextBox TxtPassword;
        protected global::System.Web.UI.WebControls.Label lblConfirmPassword;
        protected global::System.Web.UI.WebControls.TextBox TxtConfirmPassword;
        protected global::System.Web.UI.WebControls.LinkButton Btn_ChangePass;
        protected global::System.Web.UI.WebControls.HyperLink BtnCancel;
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
        protected global::System.Web.UI.WebControls.HiddenField HF_UserID;
        protected global::System.Web.UI.WebControls.HiddenField HF_SecurityStamp;
    }
}
