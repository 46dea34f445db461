/*
 * Writes a role's menu items as nested HTML lists into one file per role under the Culture folder;
 * Culture must be set before SaveMenu_Html.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using BelvaNor_Lib.EF;

namespace Common
{
    /// <summary>Writes a role's back-office menu to ~/Menus/{Culture}/Menu_{roleId}.htm, which MainMenu.ascx shows.</summary>
    public class SaveAppMenu
    {
        public string Culture { get; set; }

        public void SaveMenu_Html(List<V_RoleMenu> menuItems, int roleId, int langId, string ulAttributes)
        {
            var html = new StringBuilder();
            // Unpublished items are dropped first, so their children are never reached either.
            AppendLevel(html, menuItems.Where(m => m.Publish).ToList(), null, ulAttributes);
            string folder = HttpContext.Current.Server.MapPath("~/Menus/" + Culture);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Menu_" + roleId + ".htm"), html.ToString());
        }

        static void AppendLevel(StringBuilder html, List<V_RoleMenu> items, int? parent, string ulAttributes)
        {
            // A null or 0 Parent both mean top level, so the first call, with null, collects items
            // of either kind, sorted by OrderBy.
            var level = items.Where(m => (m.Parent ?? 0) == (parent ?? 0)).OrderBy(m => m.OrderBy).ToList();
            // An empty level writes nothing, so leaf items get no empty nested list.
            if (level.Count == 0) return;
            html.Append("<ul ").Append(ulAttributes).Append(">");
            foreach (var item in level)
            {
                html.Append("<li>");
                // Items without MenuURL render as a span rather than a link.
                if (string.IsNullOrEmpty(item.MenuURL)) html.Append("<span>").Append(HttpUtility.HtmlEncode(item.MenuTitleEn)).Append("</span>");
                else html.Append("<a href=\"").Append(HttpUtility.HtmlAttributeEncode(item.MenuURL)).Append("\">").Append(HttpUtility.HtmlEncode(item.MenuTitleEn)).Append("</a>");
                AppendLevel(html, items, item.MenuUID, "");
                html.Append("</li>");
            }
            html.Append("</ul>");
        }
    }
}
