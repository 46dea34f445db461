using System;
using System.Linq;
using System.Web;
using System.Web.Routing;
using BelvaNor_Lib.EF;

namespace SolmeMex
{
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }

        /// <summary>The LoginAsGuest cookie names its guest only together with that guest's own CustomerGuid (GuestKey);
        /// a cookie that names no such guest is dropped, so no page takes its GuestID.</summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            HttpCookie cookie = Request.Cookies["LoginAsGuest"];
            if (cookie == null) return;
            int guestId;
            Guid guestKey;
            // Both parts must parse before any lookup is made. Otherwise the cookie falls through
            // to removal.
            if (int.TryParse(cookie["GuestID"], out guestId) && Guid.TryParse(cookie["GuestKey"], out guestKey))
                using (var db = new BGEntities())
                    if (db.Customers.Any(c => c.Id == guestId && c.CustomerGuid == guestKey && c.IsGuest == true)) return;
            // This removes the cookie only from this request's collection. The browser keeps it,
            // so the check repeats on each request.
            Request.Cookies.Remove("LoginAsGuest");
        }
    }
}
