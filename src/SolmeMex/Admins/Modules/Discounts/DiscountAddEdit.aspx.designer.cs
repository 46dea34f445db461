namespace NorsaLor.Admins.Modules.Discounts
{
    public partial class DiscountAddEdit
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.HiddenField hidTAB;
        protected global::System.Web.UI.WebControls.LinkButton Btn_SaveContinue;
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
        protected global::System.Web.UI.WebControls.DropDownList Ddl_DiscountType;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor discountinfo;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor productdiscountlist;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor buyngetndiscount;
        protected global::System.Web.UI.WebControls.Repeater RepLanguageTaps;
        protected global::System.Web.UI.WebControls.Repeater RepLanguageTapContant;
        protected global::System.Web.UI.WebControls.TextBox TxtDiscountStartDate;
        protected global::System.Web.UI.WebControls.TextBox txt_DiscountStartTime;
        protected global::System.Web.UI.WebControls.TextBox TxtDiscountEndDate;
        protected global::System.Web.UI.WebControls.TextBox txt_DiscountEndTime;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl UsePercentage;
        protected global::System.Web.UI.WebControls.Label LblUsePercentage;
        protected global::System.Web.UI.WebControls.CheckBox CH_UsePercentage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PercentageValue;
        protected global::System.Web.UI.WebControls.Label LblPercentage;
        protected global::System.Web.UI.WebControls.TextBox Txt_PercentageValue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl AmountValue;
        protected global::System.Web.UI.WebControls.Label LblAmountValue;
        protected global::System.Web.UI.WebControls.TextBox Txt_AmountValue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl UseCouponCode;
        protected global::System.Web.UI.WebControls.Label LblUseCouponCode;
        protected global::System.Web.UI.WebControls.CheckBox CH_UseCouponCode;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CouponCode;
        protected global::System.Web.UI.WebControls.Label LblCouponCode;
        protected global::System.Web.UI.WebControls.TextBox Txt_CouponCode;
        protected global::System.Web.UI.WebControls.CustomValidator Custom_CouponCode;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl OrderMinimumAmount;
        protected global::System.Web.UI.WebControls.Label Lbl_OrderMinimumAmount;
        protected global::System.Web.UI.WebControls.TextBox Txt_OrderMinimumAmount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MaximumDiscountedAmount;
        protected global::System.Web.UI.WebControls.Label Lbl_MaximumDiscountedAmount;
        protected global::System.Web.UI.WebControls.TextBox Txt_MaximumDiscountedAmount;
        protected global::System.Web.UI.WebControls.DropDownList Ddl_TypeLimitation;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LimitationCount;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox Txt_LimitationCount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Active;
        protected global::System.Web.UI.WebControls.Label Lbl_Active;
        protected global::System.Web.UI.WebControls.CheckBox CH_Active;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl FirstOrderOnly;
        protected global::System.Web.UI.WebControls.Label Lbl_FirstOrderOnly;
        protected global::System.Web.UI.WebControls.CheckBox CH_FirstOrderOnly;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl NotAppliedProductOldPrice;
        protected global::System.Web.UI.WebControls.Label Lbl_NotAppliedProductOldPrice;
        protected global::System.Web.UI.WebControls.CheckBox CH_NotAppliedProductOldPrice;
        protected global::System.Web.UI.WebControls.Panel Panel_ProductListDiscount;
        protected global::System.Web.UI.WebControls.DropDownList Ddl_CategoryOfProduct;
        protected global::System.Web.UI.WebControls.ListBox Lst_All;
        protected global::System.Web.UI.WebControls.ListBox Lst_Selected;
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
        protected global::System.Web.UI.WebControls.Panel AvailableBuyNGetN;
        protected global::System.Web.UI.WebControls.Repeater Repeater_QuantityLimitationList;
        protected global::System.Web.UI.WebControls.TextBox Txt_PurcahseQuantity;
        protected global::System.Web.UI.WebControls.TextBox Txt_FreeQuantity;
        protected global::System.Web.UI.WebControls.Button Btn_SaveSitting;
        protected global::System.Web.UI.WebControls.Panel NotAvailableBuyNGetN;
        protected global::System.Web.UI.WebControls.HiddenField HF_DiscountID;
        protected global::System.Web.UI.WebControls.HiddenField HF_DiscountCouponCode;
    }
}
