namespace SolmeMex.Admins.Modules.Products
{
    public partial class ProductList
    {
        protected global::System.Web.UI.WebControls.Label lblParentCategory;

        protected global::System.Web.UI.WebControls.DropDownList DdlParentCategory;

        protected global::System.Web.UI.WebControls.Label lblBrand;

        protected global::System.Web.UI.WebControls.DropDownList DdlBrand;

        protected global::System.Web.UI.WebControls.LinkButton BtnDeleteAll;

        protected global::System.Web.UI.WebControls.Repeater Repeater_ProductsList;
    }
}
