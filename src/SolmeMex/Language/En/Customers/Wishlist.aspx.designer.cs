namespace SolmeMex.Language.En.Customers
{
    public partial class Wishlist
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_Items;
    }
}
