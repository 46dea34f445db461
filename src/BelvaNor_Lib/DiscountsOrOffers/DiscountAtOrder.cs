/*
 * Reads the customer's cart through ShoppingCart_BL, loads the discounts active now whose minimum
 * fits the subtotal, and keeps those that need no coupon or whose code was passed in. The total
 * discount is the buy-N-get-N free units plus the largest single qualifying discount, not a sum of
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelvaNor_Lib.BL;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Models;
using BelvaNor_Lib.Utilities;

namespace BelvaNor_Lib.DiscountsOrOffers
{
    /// <summary>The discount on the customer's cart: the free unit of each buy-N-get-N line, then the best active discount of a type applied to the order subtotal.</summary>
    public class DiscountAtOrder
    {
        readonly int customerId;
        readonly List<string> couponCodes;

        public DiscountAtOrder(int customerId, List<string> couponCodes)
        {
            this.customerId = customerId;
            this.couponCodes = couponCodes ?? new List<string>();
        }

        /// <summary>null when no discount applies.</summary>
        public DiscountAtOrderModel CalculateDiscount()
        {
            var cart = ShoppingCart_BL.GetShoppingCart(customerId, (int)Utility.ShoppingCartTypes.ShoppingCart, 2);
            decimal before = Math.Round(cart.Sum(x => x.Quantity * x.Price), 2), free = Math.Round(cart.Where(x => x.BuyNGetNFree).Sum(x => x.Price), 2), subTotal = before - free;
            var now = DateTime.UtcNow;
            List<Discount> discounts;
            using (var db = new BGEntities())
                discounts = db.Discounts.Where(d => d.Active && d.DiscountType.AppliedToOrderSubTotal && d.StartDate <= now && d.EndDate >= now && d.OrderMinimumAmount <= subTotal).ToList();
            decimal discount = free + discounts.Where(d => !d.RequiresCouponCode || couponCodes.Contains(d.CouponCode)).Select(d =>
            {
                decimal value = d.UsePercentage ? subTotal * d.DiscountPercentage / 100 : d.DiscountAmount;
                // Each discount is capped by a positive MaximumDiscountAmount and by subTotal: 10%
                // of 20 gives 2, and a fixed 30 gives 20.
                return Math.Round(Math.Min(d.MaximumDiscountAmount > 0 ? Math.Min(value, d.MaximumDiscountAmount) : value, subTotal), 2);
            }).DefaultIfEmpty(0).Max();
            if (discount <= 0) return null;
            return new DiscountAtOrderModel { priceBeforeDiscount = before, discountValue = discount, priceAfterDiscount = before - discount };
        }
    }
}
