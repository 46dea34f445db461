namespace SolmeMex.UserControl
{
    public partial class SocialMediaFooter
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_SocialMedia;
    }
}
