namespace SolmeMex.Admins.Modules.SocialMedia
{
    public partial class SocialMediaAddEdit
    {
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::System.Web.UI.WebControls.Button BtnSaveInfo;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox TxtSocialName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox TxtSocialURL;
        protected global::System.Web.UI.WebControls.DropDownList DdlPublish;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_Image;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.Image MainImg;
        protected global::System.Web.UI.WebControls.LinkButton BtnImgDel;
        protected global::System.Web.UI.WebControls.HiddenField Hf_UID;
        protected global::System.Web.UI.WebControls.HiddenField Hf_Image;
    }
}
