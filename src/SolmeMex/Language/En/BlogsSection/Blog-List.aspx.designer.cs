namespace NorsaLor.Language.En.BlogsSection
{
    public partial class BlogList
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_HeaderWord;

        protected global::System.Web.UI.WebControls.Repeater Repeater_BlogDetails;

        protected global::System.Web.UI.WebControls.LinkButton Btn_LoadMore;

        protected global::System.Web.UI.WebControls.HiddenField HF_CategoryID;

        protected global::System.Web.UI.WebControls.HiddenField HfLoadMore_Btn;
    }
}
