/*
 * Page code-behind with an empty Page_Load, so the output comes solely from its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NorsaLor.Language.En
{
	public class WebFormTest : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
