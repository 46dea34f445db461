namespace NorsaLor.Language.En.Customers
{
    public partial class CustomerRegister
    {
        protected global::System.Web.UI.WebControls.TextBox TxtFirstName;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox TxtLastName;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.TextBox TxtEmail;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;

        protected global::System.Web.UI.WebControls.TextBox TxtUname;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;

        protected global::System.Web.UI.WebControls.TextBox TxtPass;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_Pass;

        protected global::System.Web.UI.WebControls.LinkButton Btn_Save;

        protected global::System.Web.UI.WebControls.HiddenField HF_ID;

        protected global::System.Web.UI.WebControls.HiddenField HF_SecurityStamp;
    }
}
