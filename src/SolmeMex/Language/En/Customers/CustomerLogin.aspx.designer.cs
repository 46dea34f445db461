namespace NorsaLor.Language.En.Customers
{
    public partial class CustomerLogin
    {
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;

        protected global::System.Web.UI.WebControls.TextBox TxtPassword;

        protected global::System.Web.UI.WebControls.CheckBox Ch_remember;

        protected global::System.Web.UI.WebControls.HiddenField HF_ID;

        protected global::System.Web.UI.WebControls.HiddenField HF_SecurityStamp;
    }
}
