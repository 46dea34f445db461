namespace SolmeMex.Admins.Modules.Sales
{
    public partial class ShippingFeesList
    {
        protected global::System.Web.UI.WebControls.DropDownList DdlCountries;

        protected global::System.Web.UI.WebControls.DropDownList DdlStateProvinces;

        protected global::System.Web.UI.WebControls.LinkButton BtnDeleteAll;

        protected global::System.Web.UI.WebControls.Repeater Repeater_ShippingFeesList;
    }
}
