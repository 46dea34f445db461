namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogVideoaddedit
    {
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox txtBrief;
        protected global::System.Web.UI.WebControls.DropDownList DdlIsActive;
        protected global::System.Web.UI.WebControls.DropDownList DdlShowInHome;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivVideoURL;
        protected global::System.Web.UI.WebControls.TextBox txtvideoURL;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
