namespace NorsaLor.Admins.Modules.Sales
{
    public partial class OrderAddEdit
    {
        protected global::System.Web.UI.WebControls.LinkButton Btn_Save;
        protected global::System.Web.UI.WebControls.LinkButton Btn_SaveContinue;
        protected global::System.Web.UI.WebControls.HyperLink BtnCancel;
        protected global::System.Web.UI.WebControls.LinkButton Btn_Delete;
        protected global::System.Web.UI.WebControls.Label orderidlbl;
        protected global::System.Web.UI.WebControls.Label lblDate;
        protected global::System.Web.UI.WebControls.Label totallbl;
        protected global::System.Web.UI.WebControls.Label namelbl;
        protected global::System.Web.UI.WebControls.Label emaillbl;
        protected global::System.Web.UI.WebControls.Label companylbl;
        protected global::System.Web.UI.WebControls.Label citylbl;
        protected global::System.Web.UI.WebControls.Label addresslbl;
        protected global::System.Web.UI.WebControls.Label statelbl;
        protected global::System.Web.UI.WebControls.Label countrylbl;
        protected global::System.Web.UI.WebControls.Label mobilelbl;
        protected global::System.Web.UI.WebControls.Label faxlbl;
        protected global::System.Web.UI.WebControls.Label zipcodelbl;
        protected global::System.Web.UI.WebControls.Label LblVatNumber;
        protected global::System.Web.UI.WebControls.Panel PanelPatment;
        protected global::System.Web.UI.WebControls.Label LblResult;
        protected global::System.Web.UI.WebControls.Repeater Repeater_Items;
    }
}
