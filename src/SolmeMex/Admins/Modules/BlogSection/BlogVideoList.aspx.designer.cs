namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogVideoList
    {
        protected global::System.Web.UI.WebControls.Repeater RepeaterBlogVideos;
    }
}
