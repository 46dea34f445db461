namespace SolmeMex.Admins.Modules.AttributesOfProduct
{
    public partial class ProductAttributeAddEdit
    {
        protected global::System.Web.UI.WebControls.LinkButton BtnSubmit;

        protected global::System.Web.UI.WebControls.HyperLink BtnCancel;

        protected global::System.Web.UI.WebControls.LinkButton Btn_Delete;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.HiddenField HF_TabId;

        protected global::System.Web.UI.WebControls.Repeater RepLanguageTaps;

        protected global::System.Web.UI.WebControls.Repeater RepLanguageTapContant;

        protected global::System.Web.UI.WebControls.CheckBox CH_Active;

        protected global::System.Web.UI.WebControls.HiddenField HF_AttributeID;
    }
}
