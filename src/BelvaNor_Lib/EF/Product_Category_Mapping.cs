/*
 * Links one product to one category with a display order, and references both the Product and the
 * Category.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Product_Category_Mapping
    {
        public int ProductId { get; set; }
        public int CategoryId { get; set; }
        public int DisplayOrder { get; set; }

        public virtual Product Product { get; set; }
        public virtual Category Category { get; set; }
    }
}
