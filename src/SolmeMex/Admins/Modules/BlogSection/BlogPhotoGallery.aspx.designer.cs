namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogPhotoGallery
    {
        protected global::System.Web.UI.WebControls.LinkButton Btn_SaveOrder;
        protected global::System.Web.UI.WebControls.Repeater RepeaterBlogPhotos;
        protected global::System.Web.UI.WebControls.HiddenField Hf_Blog_ID;
    }
}
