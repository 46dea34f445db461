/*
 * Holds only a link Id and the ProductId it belongs to.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Product_Manufacturer_Mapping
    {
        public int Id { get; set; }
        public int ProductId { get; set; }
    }
}
