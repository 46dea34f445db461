/*
 * Admin-only layout. On Init, users without a profile go to login with a ReturnUrl, non-admins go
 * to the site root, and admins see their name in the header.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins
{
	public partial class SecurityMaster : System.Web.UI.MasterPage
	{
		protected void Page_Init(object sender, EventArgs e)
		{
			if (BelvaNor_Lib.Security.BaseGlobal.UserProfile != null)
			{
				if (BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.IsAdmin == true)
				{
					LblUserFullName.Text = BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.UserFullName;
					// IsAdmin is true on this branch, so LiSecurity is always shown here.
					LiSecurity.Visible = System.Convert.ToBoolean(BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.IsAdmin);
					LblUserFullName.ToolTip = LblUserFullName.Text;
					return;
				}
				else
				{
					Response.Redirect("/");
				}

			}
			else
			{
				Response.Redirect("~/Admins/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(Request.Url.AbsoluteUri));
			}

		}

		protected void Page_Load(object sender, EventArgs e)
		{

		}
	}
}
