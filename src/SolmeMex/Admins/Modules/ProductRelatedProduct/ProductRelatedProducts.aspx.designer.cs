namespace SolmeMex.Admins.Modules.ProductRelatedProduct
{
    public partial class ProductRelatedProducts
    {
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;

        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;

        protected global::System.Web.UI.WebControls.DropDownList ddlLanguage;

        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;

        protected global::System.Web.UI.WebControls.DropDownList ddlCategory;

        protected global::System.Web.UI.WebControls.DropDownList ddlYears;

        protected global::System.Web.UI.WebControls.DropDownList ddlMonths;

        protected global::System.Web.UI.WebControls.Repeater Repeater_ProductsList;

        protected global::System.Web.UI.WebControls.Repeater Repeater_RelatedProductsList;

        protected global::System.Web.UI.WebControls.HiddenField hf_ProductID;
    }
}
