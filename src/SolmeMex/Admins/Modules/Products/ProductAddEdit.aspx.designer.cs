namespace SolmeMex.Admins.Modules.Products
{
    public partial class ProductAddEdit
    {
        protected global::System.Web.UI.WebControls.HyperLink HLPreview;

        protected global::System.Web.UI.WebControls.LinkButton Btn_Delete;

        protected global::System.Web.UI.WebControls.HiddenField HF_ProductID;

        protected global::System.Web.UI.WebControls.Repeater RepLanguageTaps;

        protected global::System.Web.UI.WebControls.Repeater RepLanguageTapContant;

        protected global::System.Web.UI.WebControls.CheckBox CH_Published;

        protected global::System.Web.UI.WebControls.CheckBox CH_ShowOnHomePage;

        protected global::System.Web.UI.WebControls.CheckBox CH_MarkAsNew;

        protected global::System.Web.UI.WebControls.CheckBox CH_DisableBuyButton;

        protected global::System.Web.UI.WebControls.CheckBox CH_DisableWishlistButton;

        protected global::System.Web.UI.WebControls.CheckBox CH_AvailableForPreOrder;

        protected global::System.Web.UI.WebControls.CheckBox CH_CallForPrice;

        protected global::System.Web.UI.WebControls.TextBox TxtAvailableStartDate;

        protected global::System.Web.UI.WebControls.TextBox TxtAvailableEndDate;

        protected global::System.Web.UI.WebControls.TextBox TxtMarkAsNewStartDate;

        protected global::System.Web.UI.WebControls.TextBox TxtMarkAsNewEndDate;

        protected global::System.Web.UI.WebControls.TextBox TxtDisplayOrder;

        protected global::System.Web.UI.WebControls.TextBox TxtPrice;

        protected global::System.Web.UI.WebControls.TextBox TxtOldPrice;

        protected global::System.Web.UI.WebControls.TextBox TxtDiscountPercentage;

        protected global::System.Web.UI.WebControls.TextBox TxtStockQuantity;

        protected global::System.Web.UI.WebControls.TextBox TxtMinStockQuantity;

        protected global::System.Web.UI.WebControls.ListBox ListCategories;

        protected global::System.Web.UI.WebControls.DropDownList DdlBrand;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload_DownloaadFile;

        protected global::System.Web.UI.WebControls.HyperLink HL_DownloadFile;

        protected global::System.Web.UI.WebControls.HiddenField HF_DownloadFileURL;

        protected global::System.Web.UI.WebControls.Label LblPicturesTabMsg;

        protected global::System.Web.UI.WebControls.Panel Panel_Pictures;

        protected global::System.Web.UI.WebControls.Repeater Repeater_PicturesList;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_picture;

        protected global::System.Web.UI.WebControls.Image ImgPicture;

        protected global::System.Web.UI.WebControls.LinkButton BtnPictureDel;

        protected global::System.Web.UI.WebControls.TextBox TxtPictureTitle;

        protected global::System.Web.UI.WebControls.TextBox TxtPictureOrder;

        protected global::System.Web.UI.WebControls.CheckBox CH_PicturePublished;

        protected global::System.Web.UI.WebControls.HiddenField Hf_PictureID;

        protected global::System.Web.UI.WebControls.HiddenField Hf_PictureName;

        protected global::System.Web.UI.WebControls.HiddenField Hf_ImageCode;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload2;

        protected global::System.Web.UI.WebControls.TextBox TxtPictureTitle2;

        protected global::System.Web.UI.WebControls.TextBox TxtPictureOrder2;

        protected global::System.Web.UI.WebControls.CheckBox CH_PicturePublished2;

        protected global::System.Web.UI.WebControls.CheckBox CH_PictureShowInHome;

        protected global::System.Web.UI.WebControls.HiddenField Hf_PictureID2;

        protected global::System.Web.UI.WebControls.HiddenField Hf_PictureName2;

        protected global::System.Web.UI.WebControls.HiddenField Hf_ImageCode2;

        protected global::System.Web.UI.WebControls.Label LblSpecificationAttributesTabMsg;

        protected global::System.Web.UI.WebControls.Panel Panel_SpecificationAttributes;

        protected global::System.Web.UI.WebControls.Repeater Repeater_Specification;

        protected global::System.Web.UI.WebControls.DropDownList DdlSpecificationAttributes;

        protected global::System.Web.UI.WebControls.DropDownList DdlSpecificationType;

        protected global::System.Web.UI.WebControls.Panel Panel_SpecificationOption;

        protected global::System.Web.UI.WebControls.DropDownList DdlSpecificationOptions;

        protected global::System.Web.UI.WebControls.Panel Panel_SpecificationFreeText;

        protected global::System.Web.UI.WebControls.TextBox TxtSpecificationValue;

        protected global::System.Web.UI.WebControls.TextBox TxtSpecificationDisplayOrder;

        protected global::System.Web.UI.WebControls.HiddenField HF_SpecificationID;

        protected global::System.Web.UI.WebControls.Label lblAttributesTabMsg;

        protected global::System.Web.UI.WebControls.Panel Panel_Attributes;

        protected global::System.Web.UI.WebControls.Repeater Repeater_Attribute;

        protected global::System.Web.UI.WebControls.DropDownList DdlAttributes;

        protected global::System.Web.UI.WebControls.DropDownList DdlControlType;

        protected global::System.Web.UI.WebControls.TextBox TxtAttributeTextPrompt;

        protected global::System.Web.UI.WebControls.TextBox TxtattributeDisplayOrder;

        protected global::System.Web.UI.WebControls.HiddenField HF_AttributeID;
    }
}
