/*
 * Holds one named option of a specification attribute, with its display order.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class SpecificationAttributeOption
    {
        public int Id { get; set; }
        public int SpecificationAttributeId { get; set; }
        public string Name { get; set; }
        public int DisplayOrder { get; set; }
    }
}
