/*
 * Holds one product attribute's name and description for one language, linked by
 * ProductAttributeID and LanguageID.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class ProductAttributeLanguage
    {
        public int ProductAttributeID { get; set; }
        public int LanguageID { get; set; }
        public string ProductAttributeName { get; set; }
        public string ProductAttributeDescription { get; set; }
    }
}
