/*
 * Code-behind that declares four server-side generic HTML elements for tabs; its empty Page_Load
 * leaves the markup to render unchanged.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace NorsaLor.Language.En.TestPage
{
	public class AnotherTestTabs : System.Web.UI.Page
	{
		protected HtmlGenericControl phototab;
		protected HtmlGenericControl videotab;
		protected HtmlGenericControl tabphoto;
		protected HtmlGenericControl tabvideo;

		protected void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
