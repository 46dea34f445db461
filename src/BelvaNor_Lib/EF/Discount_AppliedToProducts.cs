/*
 * Links one discount to one product by their ids, with who added the link and when, and references
 * the Product.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Discount_AppliedToProducts
    {
        public int Discount_Id { get; set; }
        public int Product_Id { get; set; }
        public int AddBy { get; set; }
        public DateTime AddDate { get; set; }

        public virtual Product Product { get; set; }
    }
}
