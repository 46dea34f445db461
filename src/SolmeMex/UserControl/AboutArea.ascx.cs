/*
 * User control that binds every page record named "About Area" to Repeater_AboutArea.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;

namespace NorsaLor.UserControl
{
	public class AboutArea : System.Web.UI.UserControl
	{
		protected Repeater Repeater_AboutArea;

		/// <summary>
		/// There is no IsPostBack check, so the repeater is re-queried and rebound on postbacks as
		/// well.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			GetAboutArea();
		}

		protected void GetAboutArea()
		{
			using (BGEntities db = new BGEntities())
			{
				// This filter matches on name alone and skips the active and deleted flags that
				// other pages check.
				var Aboutdata = db.WPM_Pages.Where(s => s.Wpm_PageName == "About Area").ToList();
				Repeater_AboutArea.DataSource = Aboutdata;
				Repeater_AboutArea.DataBind();
			}
		}
	}
}
