namespace NorsaLor.Admins.Modules.Customers
{
    public partial class RateList
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_RateList;
    }
}
