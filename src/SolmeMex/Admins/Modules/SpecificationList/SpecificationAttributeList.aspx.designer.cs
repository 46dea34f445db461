namespace SolmeMex.Admins.Modules.SpecificationList
{
    public partial class SpecificationAttributeList
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_attributesList;
    }
}
