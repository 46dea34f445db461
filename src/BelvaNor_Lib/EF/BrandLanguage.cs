/*
 * Holds one brand's name, description and email for one language, linked by the BrandID and
 * LanguageID pair.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class BrandLanguage
    {
        public int BrandID { get; set; }
        public int LanguageID { get; set; }
        public string BrandName { get; set; }
        public string BrandDescription { get; set; }
        public string Email { get; set; }
    }
}
