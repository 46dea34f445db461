namespace SolmeMex.Admins.Modules.PagesManager
{
    public partial class WPMAddEdit
    {
        protected global::System.Web.UI.WebControls.Label LblPathTitle;
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::System.Web.UI.WebControls.Panel Panel_PageInfo;
        protected global::System.Web.UI.WebControls.Panel Panel_IsMenuItem;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_DdlParentPage;
        protected global::System.Web.UI.WebControls.DropDownList DdlParentPage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
        protected global::System.Web.UI.WebControls.TextBox TxtPageTitleInMenu;
        protected global::System.Web.UI.WebControls.DropDownList DdlMenuNo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divTemplate;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_TxtPageName;
        protected global::AjaxControlToolkit.FilteredTextBoxExtender TxtPageName_FilteredTextBoxExtender;
        protected global::System.Web.UI.WebControls.Label LblNameAvailable;
        protected global::System.Web.UI.WebControls.Label LblNameNotAvailable;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.TextBox TxtPageName;
        protected global::System.Web.UI.WebControls.TextBox TxtPageTitle;
        protected global::System.Web.UI.WebControls.DropDownList DdlPublish;
        protected global::System.Web.UI.WebControls.TextBox TxtWpm_Seo_ChangeFreq;
        protected global::System.Web.UI.WebControls.TextBox TxtWpm_Seo_Priority;
        protected global::System.Web.UI.WebControls.TextBox TxtMetaDescription;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div2;
        protected global::System.Web.UI.WebControls.TextBox TxtMetaKeywords;
        protected global::System.Web.UI.WebControls.Panel Panel_ExternalPage;
        protected global::System.Web.UI.WebControls.DropDownList ddlTarget;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div3;
        protected global::System.Web.UI.WebControls.TextBox TxtHttpURL;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.Image MainImg;
        protected global::System.Web.UI.WebControls.LinkButton BtnImgDel;
        protected global::System.Web.UI.WebControls.HiddenField Hf_Image;
        protected global::System.Web.UI.WebControls.HiddenField Hf_ImageCode;
        protected global::System.Web.UI.WebControls.Panel Panel_Content;
        protected global::System.Web.UI.WebControls.Panel Panel_Template;
        protected global::System.Web.UI.WebControls.DropDownList ddlTemplates;
        protected global::Telerik.Web.UI.RadEditor RadEditor1;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
        protected global::System.Web.UI.WebControls.Button BtnSaveInfo;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::System.Web.UI.WebControls.HiddenField Hf_PageID;
        protected global::System.Web.UI.WebControls.HiddenField Hf_ParentID;
        protected global::System.Web.UI.WebControls.HiddenField Hf_MenuNo;
        protected global::System.Web.UI.WebControls.HiddenField Hf_IsMenu;
        protected global::System.Web.UI.WebControls.HiddenField Hf_LangID;
        protected global::System.Web.UI.WebControls.HiddenField Hf_EditInfo;
        protected global::System.Web.UI.WebControls.TextBox txtPageNameFound;
    }
}
