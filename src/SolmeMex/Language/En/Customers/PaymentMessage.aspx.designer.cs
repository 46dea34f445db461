namespace NorsaLor.Language.En.Customers
{
    public partial class PaymentMessage
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.Timer Timer1;
    }
}
