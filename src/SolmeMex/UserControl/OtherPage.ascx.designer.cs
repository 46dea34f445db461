namespace SolmeMex.UserControl
{
    public partial class OtherPage
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_MenuFooter;
    }
}
