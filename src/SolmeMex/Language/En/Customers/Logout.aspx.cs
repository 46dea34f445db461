/*
 * Signs the visitor out when the page loads by clearing session state and forms authentication and
 * expiring the guest cookies. It then redirects to the English home path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace SolmeMex.Language.En.Customers
{
    public partial class Logout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Session.RemoveAll();
            FormsAuthentication.SignOut();
            HttpCookie mycookiess = new HttpCookie("LoginAsGuest");

            // A past expiry date makes the browser delete the LoginAsGuest cookie it already
            // holds.
            mycookiess.Expires = DateTime.Now.AddDays(-1d);
            Response.Cookies.Add(mycookiess);
            // Indexing Response.Cookies adds a GuestID response cookie, so it is only touched when
            // the request actually sent one.
            if(Request.Cookies["GuestID"] != null)
            Response.Cookies["GuestID"].Expires = DateTime.Now.AddDays(-1d);

            Response.Redirect("~/Language/En");
        }
    }
}
