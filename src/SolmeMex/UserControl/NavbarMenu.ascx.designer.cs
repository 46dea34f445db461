namespace SolmeMex.UserControl
{
    public partial class NavbarMenu
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_SubMenu;
    }
}
