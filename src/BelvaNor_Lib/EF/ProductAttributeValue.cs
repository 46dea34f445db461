/*
 * Holds one value of a product attribute mapping: its name, a colour-squares string and display
 * order, with a reference to the mapping record.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class ProductAttributeValue
    {
        public int Id { get; set; }
        public int ProductAttributeMappingId { get; set; }
        public string Name { get; set; }
        public string ColorSquaresRgb { get; set; }
        public int DisplayOrder { get; set; }

        public virtual Product_ProductAttribute_Mapping Product_ProductAttribute_Mapping { get; set; }
    }
}
