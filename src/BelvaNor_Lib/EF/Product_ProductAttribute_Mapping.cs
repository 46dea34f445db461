/*
 * Attaches an attribute to a product with a prompt text, control type id, display order and
 * required flag, and references the ProductAttribute.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Product_ProductAttribute_Mapping
    {
        public int Id { get; set; }
        public int ProductId { get; set; }
        public int ProductAttributeId { get; set; }
        public string TextPrompt { get; set; }
        public int AttributeControlTypeId { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsRequired { get; set; }

        public virtual ProductAttribute ProductAttribute { get; set; }
    }
}
