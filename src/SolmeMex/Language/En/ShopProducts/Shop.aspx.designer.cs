namespace SolmeMex.Language.En.ShopProducts
{
    public partial class Shop
    {
        protected global::System.Web.UI.WebControls.HiddenField HfCategoryID;
        protected global::System.Web.UI.WebControls.HiddenField HfLoadMore_Btn;
        protected global::System.Web.UI.WebControls.HiddenField HfBrandID;
        protected global::System.Web.UI.WebControls.HiddenField HfAttributeColor;
        protected global::System.Web.UI.WebControls.HiddenField HfAttributeSize;
        protected global::System.Web.UI.WebControls.HiddenField HfProductPrice;
        protected global::System.Web.UI.WebControls.HiddenField HfLoadMore;
        protected global::System.Web.UI.WebControls.DropDownList DDl_OrderList;
        protected global::System.Web.UI.WebControls.Repeater Repeater_ProductsShop;
        protected global::System.Web.UI.WebControls.Repeater Repeater_ProductShopSide;
        protected global::System.Web.UI.WebControls.Repeater Rptr_ProductCategory;
        protected global::System.Web.UI.WebControls.Label LblProductCount;
        protected global::System.Web.UI.WebControls.TextBox TxtAmount;
    }
}
