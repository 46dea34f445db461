/*
 * Holds a flattened category entry with a single name rather than per-language texts, plus parent
 * id, order and the published, deleted, top-menu and home flags.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class V_CategouryPopulateList
    {
        public int Id { get; set; }
        public int ParentCategoryId { get; set; }
        public string CategoryName { get; set; }
        public int DisplayOrder { get; set; }
        public bool Published { get; set; }
        public bool Deleted { get; set; }
        public bool IncludeInTopMenu { get; set; }
        public bool ShowOnHomePage { get; set; }
    }
}
