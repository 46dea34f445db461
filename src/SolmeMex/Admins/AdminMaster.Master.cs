/*
 * Decides on Init whether a request may use the admin layout, based on the Login_EEC cookie and
 * the shared BaseGlobal.UserProfile. Allowed requests get the user's full name in the header and,
 * for admins, the LiSecurity item. Other requests are redirected to the login page with the
 * current URL as ReturnUrl, or to the logout page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins
{
    public partial class AdminMaster : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Runs in Init, before the content page's Page_Load. Response.Redirect(url) ends the
        /// response, so no return statement follows the redirects.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {

            if (Request.Cookies["Login_EEC"] != null)
            {
                // A cookie without a Username value counts as not logged in.
                if (Request.Cookies["Login_EEC"]["Username"] == null)
                {
                    Response.Redirect("~/Admins/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(Request.Url.AbsoluteUri));
                }
                else
                {
                    if (BelvaNor_Lib.Security.BaseGlobal.UserProfile != null)
                    {

                        // The cookie's username must still resolve to a user; a null result sends
                        // the request back to login.
                        var cookieUser = BelvaNor_Lib.Security.UserProfileManager.Login_Username(Request.Cookies["Login_EEC"]["Username"]);

                        if (cookieUser != null)
                        {
                            LblUserFullName.Text = BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.UserFullName;
                            LiSecurity.Visible = System.Convert.ToBoolean(BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.IsAdmin);
                            LblUserFullName.ToolTip = LblUserFullName.Text;
                            return;
                        }
                        else
                        {
                            Response.Redirect("~/Admins/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(Request.Url.AbsoluteUri));
                        }

                    }
                    else
                    {
                        // A cookie with no in-memory profile leads to logout rather than login.
                        Response.Redirect("/Admins/logout");
                    }

                }
            }

            else
            {
                // Without the cookie, the shared profile alone decides access.
                if (BelvaNor_Lib.Security.BaseGlobal.UserProfile != null)
                {
                    LblUserFullName.Text = BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.UserFullName;
                    LiSecurity.Visible = System.Convert.ToBoolean(BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.IsAdmin);
                    LblUserFullName.ToolTip = LblUserFullName.Text;
                }
                else
                {
                    Response.Redirect("~/Admins/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(Request.Url.AbsoluteUri));
                }
            }

        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
