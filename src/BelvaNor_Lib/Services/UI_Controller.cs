using System.Web;

namespace BelvaNor.Services.Controller
{
    public static class UI_Controller
    {
        /// <summary>The language of the page being served, from its /Language/{code}/ path (compared with Language.ShortName).</summary>
        public static string GetLanguage()
        {
            string[] segments = HttpContext.Current.Request.Path.Split('/');
            int index = System.Array.FindIndex(segments, s => s.ToLower() == "language");
            return index >= 0 && index + 1 < segments.Length ? segments[index + 1].ToLower() : null;
        }
    }
}
