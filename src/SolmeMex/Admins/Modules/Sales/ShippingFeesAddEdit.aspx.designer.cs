namespace SolmeMex.Admins.Modules.Sales
{
    public partial class ShippingFeesAddEdit
    {
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
        protected global::System.Web.UI.WebControls.LinkButton Btn_Delete;
        protected global::System.Web.UI.WebControls.DropDownList DdlCountries;
        protected global::System.Web.UI.WebControls.DropDownList DdlStateProvinces;
        protected global::System.Web.UI.WebControls.TextBox TxtShippingItemsCount;
        protected global::System.Web.UI.WebControls.TextBox TxtShippingFees;
        protected global::System.Web.UI.WebControls.Label Lbl_Alert;
        protected global::System.Web.UI.WebControls.HiddenField HF_CountryID;
    }
}
