namespace SolmeMex.Admins.Modules.Security
{
    public partial class UsersList
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_UsersList;
    }
}
