namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogPhotoGalleryAddEdit
    {
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Button BtnSaveInfo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorPlayerFirstName;
        protected global::System.Web.UI.WebControls.TextBox TxtPhotoName;
        protected global::System.Web.UI.WebControls.DropDownList DdlPublish;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_Image;
        protected global::System.Web.UI.WebControls.FileUpload FileUploadImg;
        protected global::System.Web.UI.WebControls.Image MainImg;
        protected global::System.Web.UI.WebControls.LinkButton BtnImgDel;
        protected global::System.Web.UI.WebControls.TextBox TxtDescription;
        protected global::System.Web.UI.WebControls.HiddenField Hf_UID;
        protected global::System.Web.UI.WebControls.HiddenField Hf_Image;
        protected global::System.Web.UI.WebControls.HiddenField Hf_BlogID;
    }
}
