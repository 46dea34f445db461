/*
 * Holds a specification attribute's name for one language, with a reference to that Language.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class SpecificationAttributeLanguage
    {
        public int SpecificationAttributeID { get; set; }
        public int LanguageID { get; set; }
        public string SpecificationName { get; set; }

        public virtual Language Language { get; set; }
    }
}
