/*
 * Keeps the back-office user's profile and chosen culture in the current HTTP session under fixed
 * keys, so both last across that session's requests.
 */
using System.Web;

namespace BelvaNor_Lib.Security
{
    /// <summary>The back-office user's state, kept in the session.</summary>
    public static class BaseGlobal
    {
        public static UserProfile UserProfile
        {
            // Gives null when nothing is stored or the stored value is not a UserProfile; it needs
            // a request with session state.
            get { return HttpContext.Current.Session["UserProfile"] as UserProfile; }
            set { HttpContext.Current.Session["UserProfile"] = value; }
        }

        public static string SessionCulture
        {
            get { return HttpContext.Current.Session["SessionCulture"] as string; }
            set { HttpContext.Current.Session["SessionCulture"] = value; }
        }
    }
}
