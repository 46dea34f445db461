namespace SolmeMex.Admins.Modules.Security
{
    public partial class RoleMenuPermission
    {
        protected global::SolmeMex.Admins.Usercontrols.Security.SecurityMenu SecurityMenu;

        protected global::System.Web.UI.WebControls.Label Lbl_DdlRoles;

        protected global::System.Web.UI.WebControls.DropDownList DdlRoles;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.Label Lbl_Tree;

        protected global::System.Web.UI.WebControls.TreeView TreeView1;

        protected global::System.Web.UI.WebControls.LinkButton BtnSubmit;

        protected global::System.Web.UI.WebControls.Label Lbl_BtnSubmit;
    }
}
