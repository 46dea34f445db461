namespace NorsaLor.Admins.Modules.DiscountTypes
{
    public partial class DiscountTypeAddEdit
    {
        protected global::System.Web.UI.WebControls.LinkButton BtnSubmit;

        protected global::System.Web.UI.WebControls.HyperLink BtnCancel;

        protected global::System.Web.UI.WebControls.LinkButton Btn_Delete;

        protected global::System.Web.UI.WebControls.Label lblDiscountTypeName;

        protected global::System.Web.UI.WebControls.TextBox TxtDiscountTypeName;

        protected global::System.Web.UI.WebControls.Label lblDiscountTypeBrief;

        protected global::System.Web.UI.WebControls.TextBox TxtDiscountTypeBrief;

        protected global::System.Web.UI.WebControls.CheckBox CH_Active;

        protected global::System.Web.UI.WebControls.CheckBox CH_OrderMinimumAmount;

        protected global::System.Web.UI.WebControls.CheckBox CH_CouponCode;

        protected global::System.Web.UI.WebControls.CheckBox CH_MinimumDiscountedQuantity;

        protected global::System.Web.UI.WebControls.CheckBox CH_OrderSubtotal;

        protected global::System.Web.UI.WebControls.CheckBox CH_Percentage;

        protected global::System.Web.UI.WebControls.CheckBox CH_MaximumDiscountedAmount;

        protected global::System.Web.UI.WebControls.CheckBox CH_BuyNGetN;

        protected global::System.Web.UI.WebControls.CheckBox CH_MaximumDiscountedQuantity;

        protected global::System.Web.UI.WebControls.CheckBox CH_Shipping;

        protected global::System.Web.UI.WebControls.HiddenField HF_DiscountTypeID;
    }
}
