/*
 * Holds a pair of product ids, ProductId1 and ProductId2.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class RelatedProduct
    {
        public int ProductId1 { get; set; }
        public int ProductId2 { get; set; }
    }
}
