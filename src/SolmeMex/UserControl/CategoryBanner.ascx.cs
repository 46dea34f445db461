/*
 * An empty user control class that adds nothing to UserControl.
 */
namespace SolmeMex.UserControl
{
    public class CategoryBanner : System.Web.UI.UserControl
    {
    }
}
