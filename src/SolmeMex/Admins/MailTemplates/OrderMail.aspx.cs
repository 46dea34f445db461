/*
 * Web Forms page code-behind whose load handler is empty, so it adds no server-side logic.
 */
using System;
using System.Web;
using System.Web.UI;


using System.Web.UI.WebControls;

namespace NorsaLor.Admins.MailTemplates
{
    public partial class OrderMail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
