namespace SolmeMex.Admins.Modules.Security
{
    public partial class RolesList
    {
        protected global::SolmeMex.Admins.Usercontrols.Security.SecurityMenu SecurityMenu;

        protected global::System.Web.UI.WebControls.Repeater Repeater_RolesList;
    }
}
