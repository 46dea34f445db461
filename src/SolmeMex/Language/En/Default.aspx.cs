/*
 * English default page code-behind whose empty load handler leaves rendering to markup.
 */
using BelvaNor_Lib.EF;
using System;
using System.Web;

namespace SolmeMex.Language.En
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
