namespace NorsaLor.Admins.MailTemplates
{
    public partial class OrderMailConfirmation
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
