/*
 * Links a product to a specification with two nullable ids, a type id, a custom value string and
 * filtering, product-page and order settings, and references a SpecificationAttributeOption.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Product_SpecificationAttribute_Mapping
    {
        public int Id { get; set; }
        public int ProductId { get; set; }
        /// <summary>
        /// Both specification ids are nullable, so either can be absent.
        /// </summary>
        public int? SpecificationID { get; set; }
        public int? SpecificationAttributeOptionId { get; set; }
        public int AttributeTypeId { get; set; }
        public string CustomValue { get; set; }
        public bool AllowFiltering { get; set; }
        public bool ShowOnProductPage { get; set; }
        public int DisplayOrder { get; set; }

        public virtual SpecificationAttributeOption SpecificationAttributeOption { get; set; }
    }
}
