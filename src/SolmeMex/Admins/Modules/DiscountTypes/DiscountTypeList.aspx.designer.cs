namespace NorsaLor.Admins.Modules.DiscountTypes
{
    public partial class DiscountTypeList
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_DiscountTypeList;
    }
}
