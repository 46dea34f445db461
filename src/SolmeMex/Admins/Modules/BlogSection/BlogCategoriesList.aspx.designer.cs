namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogCategoriesList
    {
        protected global::System.Web.UI.WebControls.LinkButton Btn_SaveOrder;
        protected global::System.Web.UI.WebControls.Repeater Repeater_Categories;
    }
}
