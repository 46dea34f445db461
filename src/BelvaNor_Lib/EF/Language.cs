/*
 * Holds one language's name, culture, SEO code, short name, publish flag and display order, plus a
 * collection of SpecificationAttributeLanguage entries.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Language
    {
        public Language()
        {
            // Starts that collection empty so it can be enumerated on a new Language without a
            // null check.
            this.SpecificationAttributeLanguages = new HashSet<SpecificationAttributeLanguage>();
        }

        public int LangUID { get; set; }
        public string Name { get; set; }
        public string LanguageCulture { get; set; }
        public string UniqueSeoCode { get; set; }
        public bool Published { get; set; }
        public int DisplayOrder { get; set; }
        public string ShortName { get; set; }

        public virtual ICollection<SpecificationAttributeLanguage> SpecificationAttributeLanguages { get; set; }
    }
}
