namespace SolmeMex.Admins.Modules.Security
{
    public partial class UserInRole
    {
        protected global::SolmeMex.Admins.Usercontrols.Security.SecurityMenu SecurityMenu;

        protected global::System.Web.UI.WebControls.Label LblRoles;

        protected global::System.Web.UI.WebControls.DropDownList DdlRoles;

        protected global::System.Web.UI.WebControls.ListBox Lst_All;

        protected global::System.Web.UI.WebControls.ListBox Lst_Selected;

        protected global::System.Web.UI.WebControls.Button BtnSubmit;
    }
}
