namespace SolmeMex.Language.En.Customers
{
    public partial class Checkout
    {
        protected global::System.Web.UI.WebControls.TextBox TxtCoupon;
        protected global::System.Web.UI.WebControls.LinkButton Btn_ApplyCoupon;
        protected global::System.Web.UI.WebControls.Panel Pnl_CouponCodeWrong;
        protected global::System.Web.UI.WebControls.Panel Pnl_CouponCodeSucess;
        protected global::System.Web.UI.WebControls.DropDownList DdlCountry;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator billDdlCountryvalid;
        protected global::System.Web.UI.WebControls.TextBox fnametxt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator billFirst;
        protected global::System.Web.UI.WebControls.TextBox lnametxt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator billlast;
        protected global::System.Web.UI.WebControls.TextBox companytxt;
        protected global::System.Web.UI.WebControls.TextBox addresstxt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator billaddresstxtvalid;
        protected global::System.Web.UI.WebControls.TextBox citytxt;
        protected global::System.Web.UI.WebControls.DropDownList DdlState;
        protected global::System.Web.UI.WebControls.TextBox zipcodetxt;
        protected global::System.Web.UI.WebControls.TextBox emailtxt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator billemailtxtvalid;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.TextBox mobiletxt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator billmobiletxtvalid;
        protected global::System.Web.UI.WebControls.TextBox TxtVatNumber;
        protected global::System.Web.UI.WebControls.Repeater Repeater_ProductDetails;
        protected global::System.Web.UI.WebControls.Label shiplbl;
        protected global::System.Web.UI.WebControls.Label SubTotalLbl;
        protected global::System.Web.UI.WebControls.Label DiscountLbl;
        protected global::System.Web.UI.WebControls.Label Totallbl;
        protected global::System.Web.UI.WebControls.LinkButton Btn_Save;
        protected global::System.Web.UI.WebControls.HiddenField HF_Address_Id;
        protected global::System.Web.UI.WebControls.HiddenField HF_currentcountry;
        protected global::System.Web.UI.WebControls.HiddenField HF_shiphdnolddd;
        protected global::System.Web.UI.WebControls.HiddenField totalhdnolddd;
        protected global::System.Web.UI.WebControls.HiddenField HF_TotalProduct;
        protected global::System.Web.UI.WebControls.HiddenField HF_ProductsCount;
        protected global::System.Web.UI.WebControls.HiddenField HF_DiscountPercentage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl msggg;
    }
}
