namespace SolmeMex.Admins.Modules.Products
{
    public partial class PopupProductAttributeValues
    {
        protected global::System.Web.UI.WebControls.Repeater RepeaterAttributeValue;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator11;

        protected global::System.Web.UI.WebControls.TextBox TxtValueName;

        protected global::System.Web.UI.WebControls.Panel Panel_Color;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox TxtColor;

        protected global::System.Web.UI.WebControls.TextBox TxtattributeDisplayOrder;

        protected global::System.Web.UI.WebControls.LinkButton BtnSaveAttribute;

        protected global::System.Web.UI.WebControls.LinkButton BtnCancelAttribute;

        protected global::System.Web.UI.WebControls.HiddenField HF_ProductAttributeMappingId;

        protected global::System.Web.UI.WebControls.HiddenField HF_AttributeValueID;
    }
}
