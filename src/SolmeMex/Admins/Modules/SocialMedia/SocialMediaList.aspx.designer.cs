namespace SolmeMex.Admins.Modules.SocialMedia
{
    public partial class SocialMediaList
    {
        protected global::System.Web.UI.WebControls.LinkButton Btn_SaveOrder;
        protected global::System.Web.UI.WebControls.Repeater Repeater_SocialMedia;
    }
}
