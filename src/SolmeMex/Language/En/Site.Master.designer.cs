namespace SolmeMex.Language.En
{
    public partial class InternalMasterPage
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater Repeater_TopHeader;
        protected global::SolmeMex.UserControl.SocialMediaFooter SocialMediaFooter1;
        protected global::System.Web.UI.WebControls.Panel Pnl_Login;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor LoginIcon;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AccountIcon;
        protected global::System.Web.UI.WebControls.TextBox Txt_Search;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::System.Web.UI.WebControls.Label Lbl_Reset;
        protected global::System.Web.UI.WebControls.Label Lbl_CartNum;
        protected global::System.Web.UI.WebControls.Repeater Repeater_Product_Details;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected global::SolmeMex.UserControl.LogoFooter AboutUsFooter;
        protected global::SolmeMex.UserControl.SocialMediaFooter SocialMediaFooter;
        protected global::SolmeMex.UserControl.OtherPage OtherPage;
        protected global::SolmeMex.UserControl.QuickLinks QuickLinks;
        protected global::NorsaLor.UserControl.ContactUsFooter ContactUsFooter;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder_Script;
    }
}
