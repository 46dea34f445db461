/*
 * A user control class with no members of its own.
 */
namespace SolmeMex.UserControl
{
    public class FeatureArea : System.Web.UI.UserControl
    {
    }
}
