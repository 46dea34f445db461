namespace NorsaLor.Admins.Modules.Sales
{
    public partial class OrderList
    {
        protected global::System.Web.UI.WebControls.LinkButton BtnDeleteAll;

        protected global::System.Web.UI.WebControls.Repeater Repeater_OrdersList;
    }
}
