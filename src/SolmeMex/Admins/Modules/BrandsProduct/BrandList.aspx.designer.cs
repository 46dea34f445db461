namespace SolmeMex.Admins.Modules.BrandsProduct
{
    public partial class BrandList
    {
        protected global::System.Web.UI.WebControls.Repeater RepeaterTbl;
    }
}
