namespace NorsaLor.Admins.Modules.Configurations
{
    public partial class StateProvincesAddEdit
    {
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
        protected global::System.Web.UI.WebControls.DropDownList DdlCountries;
        protected global::System.Web.UI.WebControls.TextBox TxtStateProvince;
        protected global::System.Web.UI.WebControls.HiddenField HF_StateProvinceID;
    }
}
