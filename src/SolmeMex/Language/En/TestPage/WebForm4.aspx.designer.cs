namespace NorsaLor.Language.En.TestPage
{
    public partial class WebForm4
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Repeater Repeater_AllProduct;

        protected global::System.Web.UI.WebControls.Repeater Repeater_NewProduct;

        protected global::System.Web.UI.WebControls.Repeater Repeater_BestSeller;

        protected global::System.Web.UI.WebControls.HiddenField HfNewProduct;

        protected global::System.Web.UI.WebControls.HiddenField HfBestSeller;

        protected global::System.Web.UI.WebControls.HiddenField HfOldPrice;

        protected global::System.Web.UI.WebControls.HiddenField HfShowItemSale;

        protected global::System.Web.UI.WebControls.HiddenField HfShowBestSeller;
    }
}
