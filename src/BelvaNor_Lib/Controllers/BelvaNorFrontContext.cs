using System.Web;
using BelvaNor_Lib.Security;

namespace BelvaNor_Lib.Controllers
{
    /// <summary>The storefront customer's state, kept in the session (null for visitors and guests).</summary>
    public static class BelvaNorFrontContext
    {
        public static UserFrontProfile UserFrontProfile
        {
            get { return HttpContext.Current.Session["UserFrontProfile"] as UserFrontProfile; }
            set { HttpContext.Current.Session["UserFrontProfile"] = value; }
        }
    }
}
