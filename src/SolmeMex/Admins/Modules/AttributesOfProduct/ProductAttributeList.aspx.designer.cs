namespace SolmeMex.Admins.Modules.AttributesOfProduct
{
    public partial class ProductAttributeList
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_attributesList;
    }
}
