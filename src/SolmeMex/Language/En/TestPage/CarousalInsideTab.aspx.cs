/*
 * Code-behind with only a server form field; its empty Page_Load leaves rendering entirely to the
 * markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace NorsaLor.Language.En.TestPage
{
	public class CarousalInsideTab : System.Web.UI.Page
	{
		protected HtmlForm form1;

		protected void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
