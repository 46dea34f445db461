namespace NorsaLor.Admins.MailTemplates
{
    public partial class OrderMail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
