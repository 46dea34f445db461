namespace NorsaLor.Admins.Modules.Discounts
{
    public partial class DiscountList
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_DiscountList;
    }
}
