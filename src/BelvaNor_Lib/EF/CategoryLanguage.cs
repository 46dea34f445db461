/*
 * Holds one category's name, description and meta texts for one language, with a reference to the
 * Language record it uses.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class CategoryLanguage
    {
        public int CategoryID { get; set; }
        public int LanguageID { get; set; }
        public string CategoryName { get; set; }
        public string CategoryDescription { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }

        public virtual Language Language { get; set; }
    }
}
