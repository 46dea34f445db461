namespace SolmeMex.Admins.Modules.Security
{
    public partial class RolesAddEdit
    {
        protected global::System.Web.UI.WebControls.Label lblRoleName;

        protected global::System.Web.UI.WebControls.TextBox TxtRoleName;

        protected global::System.Web.UI.WebControls.HyperLink BtnCancel;

        protected global::System.Web.UI.WebControls.Button BtnSubmit;

        protected global::System.Web.UI.WebControls.HiddenField HF_RoleID;

        protected global::System.Web.UI.WebControls.HiddenField HF_SecurityStamp;

        protected global::SolmeMex.Admins.Usercontrols.Security.SecurityMenu SecurityMenu;
    }
}
