/*
 * Code-behind for a security admin page whose load handler does nothing, leaving all content to
 * markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.Security;
using BelvaNor_Lib.EF;

namespace SolmeMex.Admins.Modules.Security
{
    public partial class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
