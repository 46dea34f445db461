/*
 * Describes a kind of discount through a set of IsAvailable and Applied flags covering coupon
 * codes, caps, minimum amounts and quantities, buy-N-get-N-free, first order, old-price products,
 * order subtotal and shipping, plus its name, brief and dates.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class DiscountType
    {
        public int DiscountTypeUID { get; set; }
        public string DiscountTypeName { get; set; }
        public string DiscountTypeBrief { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// Every flag here is a non-nullable bool, so an unset one reads as false.
        /// </summary>
        public bool IsAvailable_BuyN_GetNfree { get; set; }
        public bool IsAvailableCouponCode { get; set; }
        public bool IsAvailable_MaximumDiscountedAmount { get; set; }
        public bool IsAvailable_MaximumDiscountedQuantity { get; set; }
        public bool IsAvailable_OrderMinimumAmount { get; set; }
        public bool IsAvailable_MinimumDiscountedQuantity { get; set; }
        public bool AppliedToOrderSubTotal { get; set; }
        public bool IsUsePercentage { get; set; }
        public bool AppliedToShipping { get; set; }
        public DateTime AddDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool IsAvailable_FirstOrder { get; set; }
        public bool IsApplay_ToProductHaveOldPrice { get; set; }
    }
}
