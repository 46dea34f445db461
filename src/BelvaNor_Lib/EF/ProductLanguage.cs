/*
 * Holds one product's texts for one language: name, short and full descriptions, meta keywords,
 * description and title, tags and Sku, with a reference to the Product.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class ProductLanguage
    {
        public int ProductID { get; set; }
        public int LanguageID { get; set; }
        public string ProductName { get; set; }
        public string ShortDescription { get; set; }
        public string FullDescription { get; set; }
        public string MetaKeywords { get; set; }
        public string MetaDescription { get; set; }
        public string MetaTitle { get; set; }
        public string Tags { get; set; }
        public string Sku { get; set; }

        public virtual Product Product { get; set; }
    }
}
