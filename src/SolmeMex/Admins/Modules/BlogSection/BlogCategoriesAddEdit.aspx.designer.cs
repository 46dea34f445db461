namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogCategoriesAddEdit
    {
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Button BtnSaveInfo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorCategoryName;
        protected global::System.Web.UI.WebControls.TextBox TxtCategoryName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox TxtHttpUrl;
        protected global::System.Web.UI.WebControls.TextBox TxtDescription;
        protected global::System.Web.UI.WebControls.DropDownList DdlPublish;
        protected global::System.Web.UI.WebControls.DropDownList DdlShowInHomePage;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_Image;
        protected global::System.Web.UI.WebControls.FileUpload FileUploadImg;
        protected global::System.Web.UI.WebControls.Image MainImg;
        protected global::System.Web.UI.WebControls.LinkButton BtnImgDel;
        protected global::System.Web.UI.WebControls.HiddenField Hf_UID;
        protected global::System.Web.UI.WebControls.HiddenField Hf_Image;
    }
}
