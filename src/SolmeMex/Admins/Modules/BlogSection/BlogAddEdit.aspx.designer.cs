namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogAddEdit
    {
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Button BtnSaveInfo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox TxtBlogName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox TxtBlogBrief;
        protected global::System.Web.UI.WebControls.DropDownList DdlPublish;
        protected global::System.Web.UI.WebControls.DropDownList DdlShowInHomePage;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_Image;
        protected global::System.Web.UI.WebControls.FileUpload FileUploadImg;
        protected global::System.Web.UI.WebControls.Image MainImg;
        protected global::System.Web.UI.WebControls.LinkButton BtnImgDel;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.FileUpload FileUploadImgThumb;
        protected global::System.Web.UI.WebControls.Image MainImgThumb;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.DropDownList DdlCategoryType;
        protected global::System.Web.UI.WebControls.TextBox TxtDescription;
        protected global::System.Web.UI.WebControls.HiddenField Hf_UID;
        protected global::System.Web.UI.WebControls.HiddenField Hf_Image;
    }
}
