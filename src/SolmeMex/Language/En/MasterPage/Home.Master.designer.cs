namespace SolmeMex.Language.En
{
    public partial class HomeMasterPage
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Repeater Repeater_TopHeader;

        protected global::SolmeMex.UserControl.SocialMediaFooter SocialMediaFooter1;

        protected global::System.Web.UI.WebControls.Panel Pnl_Login;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor LoginIcon;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AccountIcon;

        protected global::System.Web.UI.WebControls.TextBox Txt_Search;

        protected global::System.Web.UI.WebControls.LinkButton Btn_Search;

        protected global::System.Web.UI.WebControls.Label Lbl_Reset;

        protected global::System.Web.UI.WebControls.Label Lbl_CartNum;

        protected global::System.Web.UI.WebControls.Repeater Repeater_Product_Details;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;

        protected global::SolmeMex.Language.En.UserControls.MainSlider MainSlider;

        protected global::SolmeMex.UserControl.CategoryBanner CategoryBanner;

        protected global::NorsaLor.UserControl.AllProduct AllProduct;

        protected global::System.Web.UI.WebControls.Repeater Repeater_PackagePic;

        protected global::SolmeMex.UserControl.ProductArea ProductArea;

        protected global::SolmeMex.UserControl.FeatureArea FeatureArea;

        protected global::SolmeMex.UserControl.LogoFooter AboutUsFooter;

        protected global::SolmeMex.UserControl.SocialMediaFooter SocialMediaFooter;

        protected global::SolmeMex.UserControl.OtherPage OtherPage;

        protected global::SolmeMex.UserControl.QuickLinks QuickLinks;

        protected global::NorsaLor.UserControl.ContactUsFooter ContactUsFooter;
    }
}
