namespace SolmeMex.Language.En
{
    public partial class ContactUs
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_HeaderWord;

        protected global::System.Web.UI.WebControls.Repeater Repeater_Contact_Map;

        protected global::System.Web.UI.WebControls.TextBox txtname;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.Label txtusrerror;

        protected global::System.Web.UI.WebControls.TextBox txtMobile;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;

        protected global::System.Web.UI.WebControls.TextBox txtmail;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        protected global::System.Web.UI.WebControls.TextBox txtCompanyName;

        protected global::System.Web.UI.WebControls.TextBox txtRequirement;

        protected global::System.Web.UI.WebControls.Image Img_Captcha;

        protected global::System.Web.UI.WebControls.TextBox txtVerificationCode;

        protected global::System.Web.UI.WebControls.Label lblCaptchaMessage;

        protected global::System.Web.UI.WebControls.LinkButton Btn_Send;

        protected global::System.Web.UI.WebControls.HyperLink HL_Ref;
    }
}
