/*
 * Holds one buy/get pair for a discount, with the BuyN and GetNfree counts and who added it and
 * when.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Discount_ByNgetN_List
    {
        public int Id { get; set; }
        public int DiscountID { get; set; }
        public int BuyN { get; set; }
        public int GetNfree { get; set; }
        public int AddBy { get; set; }
        public DateTime AddDate { get; set; }
    }
}
