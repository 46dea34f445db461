/*
 * Holds only a specification attribute's Id and display order.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class SpecificationAttribute
    {
        public int Id { get; set; }
        public int DisplayOrder { get; set; }
    }
}
