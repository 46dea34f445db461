/*
 * Holds a brand's display settings and logo, with its per-language texts kept in the
 * BrandLanguages collection.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Brand
    {
        public Brand()
        {
            // Starts the collection empty so code can add to or enumerate it on a new Brand
            // without a null check.
            this.BrandLanguages = new HashSet<BrandLanguage>();
        }

        public int Id { get; set; }
        public bool Active { get; set; }
        public bool ShowOnHome { get; set; }
        public int DisplayOrder { get; set; }
        public string LogoImage { get; set; }
        public string LogoImageURL { get; set; }

        public virtual ICollection<BrandLanguage> BrandLanguages { get; set; }
    }
}
