using System;
using System.Collections.Generic;
using System.Linq;
using BelvaNor_Lib.BL;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Models;

namespace BelvaNor_Lib.DiscountsOrOffers
{
    /// <summary>The best active discount of a type applied to the order subtotal, on the customer's cart.</summary>
    public class DiscountAtOrder
    {
        readonly int customerId;
        readonly List<string> couponCodes;

        public DiscountAtOrder(int customerId, List<string> couponCodes)
        {
            this.customerId = customerId;
            this.couponCodes = couponCodes ?? new List<string>();
        }

        /// <summary>null when the cart is empty or no discount applies.</summary>
        public DiscountAtOrderModel CalculateDiscount()
        {
            var cart = ShoppingCart_BL.GetShoppingCart(customerId, 1, 2);
            decimal subTotal = Math.Round(cart.Sum(x => x.Quantity * x.Price - (x.BuyNGetNFree ? x.Price : 0)), 2);
            var now = DateTime.UtcNow;
            List<Discount> discounts;
            using (var db = new BGEntities())
                discounts = db.Discounts.Where(d => d.Active && d.DiscountType.AppliedToOrderSubTotal && d.StartDate <= now && d.EndDate >= now && d.OrderMinimumAmount <= subTotal).ToList();
            decimal best = discounts.Where(d => !d.RequiresCouponCode || couponCodes.Contains(d.CouponCode)).Select(d =>
            {
                decimal value = d.UsePercentage ? subTotal * d.DiscountPercentage / 100 : d.DiscountAmount;
                return Math.Round(Math.Min(d.MaximumDiscountAmount > 0 ? Math.Min(value, d.MaximumDiscountAmount) : value, subTotal), 2);
            }).DefaultIfEmpty(0).Max();
            if (cart.Count == 0 || best <= 0) return null;
            return new DiscountAtOrderModel { priceBeforeDiscount = subTotal, discountValue = best, priceAfterDiscount = subTotal - best };
        }
    }
}
