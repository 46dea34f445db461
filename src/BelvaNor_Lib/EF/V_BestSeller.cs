/*
 * Holds one best-seller entry: product id, name, prices, new flag, a photo string and the quantity
 * sold.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class V_BestSeller
    {
        public int ProductUID { get; set; }
        public string ProductName { get; set; }
        public decimal Price { get; set; }
        public decimal OldPrice { get; set; }
        public bool? MarkAsNew { get; set; }
        /// <summary>
        /// Unlike ProductPicture.PhotoID, this one is a string.
        /// </summary>
        public string PhotoID { get; set; }
        public int SoldQuantity { get; set; }
    }
}
