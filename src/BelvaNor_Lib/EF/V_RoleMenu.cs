/*
 * Holds a menu item as seen by a role: menu and role ids, title, URL, optional parent, publish
 * flag and order.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class V_RoleMenu
    {
        public int MenuUID { get; set; }
        public int RoleUID { get; set; }
        public string MenuTitleEn { get; set; }
        public string MenuURL { get; set; }
        public int? Parent { get; set; }
        public bool Publish { get; set; }
        public int OrderBy { get; set; }
    }
}
