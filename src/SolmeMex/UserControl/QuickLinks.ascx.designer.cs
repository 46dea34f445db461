namespace SolmeMex.UserControl
{
    public partial class QuickLinks
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_MenuFooter;
    }
}
