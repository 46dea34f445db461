/*
 * Renders the published CMS pages of one menu and language as nested HTML lists into a menu file,
 * and writes a sitemap of internal pages and products. Language names the output folder and
 * LanguageID filters the pages, so both must be set before SaveMenu_Html or SaveMobileMenu_Html.
 * Those two differ only in the file name and share Write, AppendLevel and PageUrl.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Linq;
using BelvaNor_Lib.EF;
using GeneralUtilities = global::Common.GeneralUtilities;

namespace BelvaNor_Lib.BL.WPM
{
    /// <summary>Regenerates the storefront's menu files (~/Menus/{Language}/) and ~/sitemap.xml from the CMS pages and products.</summary>
    public class SaveSiteMenu
    {
        public string Language { get; set; }
        public int LanguageID { get; set; }

        public void SaveMenu_Html(int menuNo, string ulAttributes)
        {
            Write("SiteMenu_" + menuNo + ".htm", menuNo, ulAttributes);
        }

        public void SaveMobileMenu_Html(int menuNo, string ulAttributes)
        {
            Write("MobileMenu_" + menuNo + ".htm", menuNo, ulAttributes);
        }

        void Write(string fileName, int menuNo, string ulAttributes)
        {
            List<WPM_Pages> pages;
            // Pages are loaded once in Wpm_DisplayOrder, so every level of the menu keeps that
            // order.
            using (var db = new BGEntities())
                pages = db.WPM_Pages.Where(p => p.LangID == LanguageID && p.Wpm_MenuNo == menuNo && p.Wpm_IsMenuItem && p.Wpm_Publish && !p.Wpm_IsDeleted)
                    .OrderBy(p => p.Wpm_DisplayOrder).ToList();
            var html = new StringBuilder();
            // Roots are pages with no parent or whose parent is not in this filtered list, so a
            // child of an unpublished or deleted page shows at the top level.
            AppendLevel(html, pages, pages.Where(p => p.Wpm_ParentID == null || pages.All(q => q.Wpm_PageUID != p.Wpm_ParentID)), ulAttributes);
            string folder = HttpContext.Current.Server.MapPath("~/Menus/" + Language);
            // CreateDirectory does nothing if the folder exists; WriteAllText then replaces any
            // earlier file.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, fileName), html.ToString());
        }

        static void AppendLevel(StringBuilder html, List<WPM_Pages> pages, IEnumerable<WPM_Pages> level, string ulAttributes)
        {
            // Only the outermost list gets ulAttributes; nested levels pass "" and open as "<ul
            // >".
            html.Append("<ul ").Append(ulAttributes).Append(">");
            foreach (var page in level)
            {
                html.Append("<li><a href=\"").Append(HttpUtility.HtmlAttributeEncode(PageUrl(page))).Append("\"");
                if (!string.IsNullOrEmpty(page.Wpm_PageTarget)) html.Append(" target=\"").Append(page.Wpm_PageTarget).Append("\"");
                html.Append(">").Append(HttpUtility.HtmlEncode(page.Wpm_PageTitleInMenu ?? page.Wpm_PageTitle)).Append("</a>");
                // Each page scans the full list for its children; a page without children gets no
                // nested list.
                var children = pages.Where(p => p.Wpm_ParentID == page.Wpm_PageUID).ToList();
                if (children.Count > 0) AppendLevel(html, pages, children, "");
                html.Append("</li>");
            }
            html.Append("</ul>");
        }

        /// <summary>A page's address: its external link, or /Pages/{name} on this site.</summary>
        static string PageUrl(WPM_Pages page)
        {
            string domain = GeneralUtilities.AppSettings("WebsiteDomain");
            if (string.IsNullOrEmpty(page.Wpm_HttpURL)) return domain + "/Pages/" + page.Wpm_PageName;
            // With WebsiteDomain D, "/about" or "about" gives D/about, while a value starting with
            // http in any letter case is kept unchanged.
            return page.Wpm_HttpURL.ToLower().StartsWith("http") ? page.Wpm_HttpURL : domain + "/" + page.Wpm_HttpURL.TrimStart('/');
        }

        public static void CreateSitemapXML()
        {
            XNamespace ns = "http://www.sitemaps.org/schemas/sitemap/0.9";
            string domain = GeneralUtilities.AppSettings("WebsiteDomain");
            var urls = new List<XElement>();
            using (var db = new BGEntities())
            {
                // Only pages without an external link enter the sitemap, with changefreq monthly
                // and priority 0.5 when unset.
                foreach (var page in db.WPM_Pages.Where(p => p.Wpm_Publish && !p.Wpm_IsDeleted && (p.Wpm_HttpURL == null || p.Wpm_HttpURL == "")).ToList())
                    urls.Add(new XElement(ns + "url", new XElement(ns + "loc", PageUrl(page)),
                        new XElement(ns + "changefreq", page.Wpm_Seo_ChangeFreq ?? "monthly"), new XElement(ns + "priority", page.Wpm_Seo_Priority ?? "0.5")));
                var products = db.ProductLanguages.Where(l => l.Product.Published && !l.Product.Deleted)
                    .Select(l => new { l.ProductID, l.ProductName }).ToList();
                // Grouping the language rows by ProductID keeps one entry per product, named by
                // its first row, under the /Language/En/ path.
                foreach (var product in products.GroupBy(p => p.ProductID).Select(g => g.First()))
                    urls.Add(new XElement(ns + "url", new XElement(ns + "loc",
                        domain + "/Language/En/ProductDetails/" + product.ProductID + "/" + GeneralUtilities.GetUniqueName(product.ProductName))));
            }
            new XDocument(new XElement(ns + "urlset", urls)).Save(HttpContext.Current.Server.MapPath("~/sitemap.xml"));
        }
    }
}
