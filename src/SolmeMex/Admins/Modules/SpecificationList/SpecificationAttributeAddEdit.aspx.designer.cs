namespace SolmeMex.Admins.Modules.SpecificationList
{
    public partial class SpecificationAttributeAddEdit
    {
        protected global::System.Web.UI.WebControls.LinkButton BtnSubmit;

        protected global::System.Web.UI.WebControls.LinkButton Btn_SaveContinue;

        protected global::System.Web.UI.WebControls.HyperLink BtnCancel;

        protected global::System.Web.UI.WebControls.LinkButton Btn_Delete;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.HiddenField HF_TabId;

        protected global::System.Web.UI.WebControls.Repeater RepLanguageTaps;

        protected global::System.Web.UI.WebControls.Repeater RepLanguageTapContant;

        protected global::System.Web.UI.WebControls.TextBox TxtDisplayOrder;

        protected global::System.Web.UI.WebControls.Label LblOptionTabMsg;

        protected global::System.Web.UI.WebControls.Panel Panel_Options;

        protected global::System.Web.UI.WebControls.Panel PanelOptions;

        protected global::System.Web.UI.WebControls.Repeater Repeater_OptionsList;

        protected global::System.Web.UI.WebControls.TextBox TxtOptionTitle;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox TxtOptionDisplayOrder;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.LinkButton BtnSaveOption;

        protected global::System.Web.UI.WebControls.LinkButton BtnCancelOption;

        protected global::System.Web.UI.WebControls.HiddenField HF_OptionID;

        protected global::System.Web.UI.WebControls.HiddenField HF_SpecificationID;
    }
}
