namespace SolmeMex.Admins.Modules.Customers
{
    public partial class CustomerList
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_CustomerList;
    }
}
