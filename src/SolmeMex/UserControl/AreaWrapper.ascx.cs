/*
 * User control that binds all page records named "Wrapper Area" to Repeater_WrapperArea on every
 * load.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;

namespace NorsaLor.UserControl
{
	public class AreaWrapper : System.Web.UI.UserControl
	{
		protected Repeater Repeater_WrapperArea;

		protected void Page_Load(object sender, EventArgs e)
		{
			// No IsPostBack guard here, so each postback queries the database again and rebinds
			// the repeater.
			GetWrapperArea();
		}

		protected void GetWrapperArea()
		{
			using (BGEntities db = new BGEntities())
			{
				var Wrapperdata = db.WPM_Pages.Where(s => s.Wpm_PageName == "Wrapper Area").ToList();
				Repeater_WrapperArea.DataSource = Wrapperdata;
				Repeater_WrapperArea.DataBind();
			}
		}
	}
}
