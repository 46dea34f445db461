namespace SolmeMex.Language.En.Customers
{
    public partial class Cart
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_Items;

        protected global::System.Web.UI.WebControls.LinkButton BtnUpdateCart;

        protected global::System.Web.UI.WebControls.Label LblSubTotal;

        protected global::System.Web.UI.WebControls.Label LblDiscount;

        protected global::System.Web.UI.WebControls.Label LblTotal;
    }
}
