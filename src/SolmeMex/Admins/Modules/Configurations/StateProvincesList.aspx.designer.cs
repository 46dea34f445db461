namespace NorsaLor.Admins.Modules.Configurations
{
	public partial class StateProvincesList
	{
		protected global::System.Web.UI.WebControls.DropDownList DdlCountries;
		protected global::System.Web.UI.WebControls.LinkButton BtnDeleteAll;
		protected global::System.Web.UI.WebControls.Repeater Repeater_StateProvinceList;
	}
}
