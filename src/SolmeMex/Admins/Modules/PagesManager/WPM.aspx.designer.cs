namespace SolmeMex.Admins.Modules.PagesManager
{
    public partial class WPM
    {
        protected global::System.Web.UI.WebControls.Panel Panel1;

        protected global::System.Web.UI.WebControls.DropDownList ddlLanguage;

        protected global::System.Web.UI.WebControls.Panel Panel_MenuNo;

        protected global::System.Web.UI.WebControls.DropDownList ddlWpm_MenuNo;

        protected global::System.Web.UI.WebControls.LinkButton Btn_SaveMenu;

        protected global::System.Web.UI.WebControls.LinkButton Btn_SaveOrder;

        protected global::System.Web.UI.WebControls.Repeater Repeater_MenuPages;

        protected global::System.Web.UI.WebControls.Repeater Repeater_IndependentPages;

        protected global::System.Web.UI.WebControls.HiddenField Hf_MainTypeID;
    }
}
