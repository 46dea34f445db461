namespace SolmeMex.Language.En
{
    public partial class AboutUs
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater_HeaderWord;

        protected global::System.Web.UI.WebControls.Repeater Repeater_About;
    }
}
