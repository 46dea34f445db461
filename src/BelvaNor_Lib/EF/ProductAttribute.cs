/*
 * Holds a product attribute's active flag and created and modified dates, with its translated name
 * and description in ProductAttributeLanguages.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class ProductAttribute
    {
        public ProductAttribute()
        {
            // Starts empty so translations can be added to a new instance directly.
            this.ProductAttributeLanguages = new HashSet<ProductAttributeLanguage>();
        }

        public int Id { get; set; }
        public bool isActive { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }

        public virtual ICollection<ProductAttributeLanguage> ProductAttributeLanguages { get; set; }
    }
}
