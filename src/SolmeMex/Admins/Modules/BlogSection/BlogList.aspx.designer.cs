namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogList
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_Blogs;
    }
}
