namespace SolmeMex.Admins.Modules.Customers
{


    public partial class CustomerAddEdit
    {

        protected global::System.Web.UI.WebControls.LinkButton Btn_Save;

        protected global::System.Web.UI.WebControls.LinkButton Btn_SaveContinue;

        protected global::System.Web.UI.WebControls.HyperLink BtnCancel;

        protected global::System.Web.UI.WebControls.LinkButton Btn_Delete;

        protected global::System.Web.UI.WebControls.TextBox TxtFirstName;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox TxtLastName;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.TextBox TxtBirthdate;

        protected global::System.Web.UI.WebControls.TextBox TxtEmail;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;

        protected global::System.Web.UI.WebControls.TextBox TxtUname;

        protected global::System.Web.UI.WebControls.TextBox TxtPass;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_Pass;

        protected global::System.Web.UI.WebControls.LinkButton BtnChangePass;

        protected global::System.Web.UI.WebControls.RadioButtonList RblGender;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;

        protected global::System.Web.UI.WebControls.DropDownList DdlIsActive;

        protected global::System.Web.UI.WebControls.DropDownList DdlChangePassNextLogin;

        protected global::System.Web.UI.WebControls.Label LblCreatedDateTitle;

        protected global::System.Web.UI.WebControls.Label LblCreatedDate;

        protected global::System.Web.UI.WebControls.Label LblLastLoginTitle;

        protected global::System.Web.UI.WebControls.Label LblLastLogin;

        protected global::System.Web.UI.WebControls.Repeater Repeater_OrderList;

        protected global::System.Web.UI.WebControls.Label lbl_totalorders;

        protected global::System.Web.UI.WebControls.Repeater Repeater_Current_Shopping_Cart;

        protected global::System.Web.UI.WebControls.Repeater Repeater_Addresses;

        protected global::System.Web.UI.WebControls.HiddenField HF_ID;

        protected global::System.Web.UI.WebControls.HiddenField HF_SecurityStamp;
    }
}
