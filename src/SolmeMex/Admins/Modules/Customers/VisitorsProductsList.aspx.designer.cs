namespace NorsaLor.Admins.Modules.Customers
{
    public partial class VisitorsProductsList
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_VisitorList;
    }
}
