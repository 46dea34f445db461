namespace SolmeMex.Admins.Modules.Categories
{
    public partial class CategoryAddEdit
    {
        protected global::System.Web.UI.WebControls.Button BtnSubmit;

        protected global::System.Web.UI.WebControls.HyperLink BtnCancel;

        protected global::System.Web.UI.WebControls.LinkButton Btn_Delete;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.HiddenField HF_TabId;

        protected global::System.Web.UI.WebControls.Label lblParentCategory;

        protected global::System.Web.UI.WebControls.DropDownList DdlParentCategory;

        protected global::System.Web.UI.WebControls.Repeater RepLanguageTaps;

        protected global::System.Web.UI.WebControls.Repeater RepLanguageTapContant;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.WebControls.Image MainImg;

        protected global::System.Web.UI.WebControls.LinkButton BtnImgDel;

        protected global::System.Web.UI.WebControls.HiddenField Hf_Image;

        protected global::System.Web.UI.WebControls.HiddenField Hf_PictureName;

        protected global::System.Web.UI.WebControls.HiddenField Hf_ImageCode;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload_Banner;

        protected global::System.Web.UI.WebControls.Image BannerImg;

        protected global::System.Web.UI.WebControls.LinkButton BtnBannerImgDel;

        protected global::System.Web.UI.WebControls.HiddenField Hf_BannerImage;

        protected global::System.Web.UI.WebControls.HiddenField Hf_BannerImageCode;

        protected global::System.Web.UI.WebControls.CheckBox CH_ShowOnHomePage;

        protected global::System.Web.UI.WebControls.CheckBox CH_IncludeInTopMenu;

        protected global::System.Web.UI.WebControls.CheckBox CH_publish;

        protected global::System.Web.UI.WebControls.TextBox TxtDisplayOrder;

        protected global::System.Web.UI.WebControls.HiddenField HF_CategoryID;
    }
}
