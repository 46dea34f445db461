using System;
using System.Collections.Generic;
using System.Linq;
using BelvaNor_Lib.EF;

namespace BelvaNor_Lib.DiscountsOrOffers
{
    /// <summary>Buy-N-get-N-free offers: active discounts of a type that allows them, on their applied products, with their Discount_ByNgetN_List tiers.</summary>
    public class DiscountBuyNGetNfree
    {
        readonly int customerId;
        readonly List<string> couponCodes;

        public DiscountBuyNGetNfree(int customerId, List<string> couponCodes)
        {
            this.customerId = customerId;
            this.couponCodes = couponCodes ?? new List<string>();
        }

        /// <summary>Keeps in productIds the products whose line in the customer's cart holds a tier's BuyN bought units plus its GetNfree free ones.</summary>
        public void RunDiscount(ref List<int> productIds, int shoppingCartTypeId)
        {
            var ids = productIds;
            var now = DateTime.UtcNow;
            using (var db = new BGEntities())
            {
                var lines = db.ShoppingCartItems.Where(x => x.CustomerId == customerId && x.ShoppingCartTypeId == shoppingCartTypeId && ids.Contains(x.ProductId))
                    .Select(x => new { x.ProductId, x.Quantity }).ToList();
                var offers = (from d in db.Discounts
                              join a in db.Discount_AppliedToProducts on d.DiscountUID equals a.Discount_Id
                              join t in db.Discount_ByNgetN_List on d.DiscountUID equals t.DiscountID
                              where d.Active && d.DiscountType.IsAvailable_BuyN_GetNfree && d.StartDate <= now && d.EndDate >= now && ids.Contains(a.Product_Id)
                              select new { a.Product_Id, Units = t.BuyN + t.GetNfree, d.RequiresCouponCode, d.CouponCode }).ToList()
                    .Where(o => !o.RequiresCouponCode || couponCodes.Contains(o.CouponCode)).ToList();
                productIds = ids.Where(p => lines.Any(l => l.ProductId == p && offers.Any(o => o.Product_Id == p && l.Quantity >= o.Units))).ToList();
            }
        }
    }
}
