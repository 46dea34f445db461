namespace SolmeMex.UserControl
{
    public partial class LogoFooter
    {
        protected global::System.Web.UI.WebControls.Repeater Reppeater_AboutUSFooter;
    }
}
