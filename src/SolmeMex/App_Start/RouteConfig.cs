/*
 * Maps friendly URLs to the site's .aspx pages. Fixed routes come first. Then one route is added
 * for each .aspx file under the application folder, so every page also answers without its
 * extension. Routes are tried in the order they are added, so the fixed routes win over the
 * generated ones.
 */
using System.IO;
using System.Web;
using System.Web.Routing;

namespace SolmeMex
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // The trailing false turns off the physical file access check. ProductName defaults to
            // "", so a URL that carries only the ID still matches.
            routes.MapPageRoute("ProductDetails", "Language/En/ProductDetails/{ID}/{ProductName}", "~/Language/En/ProductDetailsArea/ProductDetails.aspx", false, new RouteValueDictionary { { "ProductName", "" } });
            routes.MapPageRoute("BlogDetails", "Language/En/BlogDetails/{BlogID}/{Name}", "~/Language/En/BlogsSection/BlogDetails.aspx", false, new RouteValueDictionary { { "Name", "" } });
            routes.MapPageRoute("Shop", "Language/En/ShopProducts/Shop/{ID}", "~/Language/En/ShopProducts/Shop.aspx");
            routes.MapPageRoute("BlogList", "Language/En/BlogsSection/BlogList", "~/Language/En/BlogsSection/Blog-List.aspx");
            // It must stay ahead of Pages/{PageName}, which would otherwise take this URL with
            // PageName set to "Default.aspx".
            routes.MapPageRoute("PagesDefault", "Pages/Default.aspx", "~/Language/En/InnerPage.aspx");
            routes.MapPageRoute("Pages", "Pages/{PageName}", "~/Language/En/InnerPage.aspx");
            routes.MapPageRoute("Home", "Language/En", "~/Language/En/Default.aspx");
            routes.MapPageRoute("Root", "", "~/Language/En/Default.aspx");
            // Mono's FormsAuthentication.RedirectFromLoginPage goes to /index.aspx where IIS goes to the forms defaultUrl.
            routes.MapPageRoute("DefaultUrl", "index.aspx", "~/Admins/Default.aspx");

            // Extension-less URLs: every page answers at its path without ".aspx" (in any letter case).
            string root = HttpRuntime.AppDomainAppPath;
            foreach (string file in Directory.GetFiles(root, "*.aspx", SearchOption.AllDirectories))
            {
                // For example, root "/app/" and file "/app/Language/En/Default.aspx" give
                // "Language/En/Default.aspx" and then the url "Language/En/Default". Windows
                // backslashes become slashes.
                string path = file.Substring(root.Length).TrimStart('/', '\\').Replace('\\', '/');
                // Mail templates and pages under Files get no extension-less route.
                if (path.StartsWith("Admins/MailTemplates/") || path.StartsWith("Files/")) continue;
                string url = path.Substring(0, path.Length - ".aspx".Length);
                // The URL doubles as the route name, and the collection rejects duplicate names,
                // so a page path equal to one of the fixed names above would throw.
                routes.MapPageRoute(url, url, "~/" + path);
            }
        }
    }
}
