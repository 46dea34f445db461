namespace SolmeMex.Language.En.Customers
{
    public partial class MyAccount
    {
        protected global::System.Web.UI.WebControls.Label LblProfileName;

        protected global::System.Web.UI.WebControls.Repeater Repeater_Items;

        protected global::System.Web.UI.WebControls.TextBox TxtFirstName;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox TxtLastName;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.TextBox TxtUname;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;

        protected global::System.Web.UI.WebControls.TextBox TxtEmail;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;

        protected global::System.Web.UI.WebControls.TextBox TxtPass;

        protected global::System.Web.UI.WebControls.LinkButton BtnChangePass;

        protected global::System.Web.UI.WebControls.LinkButton Btn_Save;

        protected global::System.Web.UI.WebControls.HiddenField HF_SecurityStamp;
    }
}
