/*
 * Page class whose load handler is empty, so loading runs no code here.
 */
using System;
using System.Web;

namespace SolmeMex.Language.En
{
    public class WebForm1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }


    }
}
