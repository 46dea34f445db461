/*
 * Loads a customer's cart or wishlist lines with name and price, then flags the lines whose
 * product qualifies for a buy-N-get-N-free offer.
 */
using System.Collections.Generic;
using System.Linq;
using BelvaNor_Lib.DiscountsOrOffers;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Models;

namespace BelvaNor_Lib.BL
{
    public static class ShoppingCart_BL
    {
        /// <summary>The customer's lines of a cart type (1 = cart, 0 = wishlist) with the product name in the language and the current price.</summary>
        public static List<C_Customer_ShoppingCartItem> GetShoppingCart(int customerId, int shoppingCartTypeId, int langId)
        {
            List<C_Customer_ShoppingCartItem> cart;
            // The context is disposed before the discount check, which opens its own; productName
            // is null when the product has no name in langId.
            using (var db = new BGEntities())
                cart = db.ShoppingCartItems.Where(x => x.CustomerId == customerId && x.ShoppingCartTypeId == shoppingCartTypeId).OrderBy(x => x.Id)
                    .Select(x => new C_Customer_ShoppingCartItem
                    {
                        CartItemUID = x.Id,
                        CustomerId = x.CustomerId,
                        ProductId = x.ProductId,
                        productName = x.Product.ProductLanguages.Where(l => l.LanguageID == langId).Select(l => l.ProductName).FirstOrDefault(),
                        Quantity = x.Quantity,
                        Price = x.Product.Price,
                        AttributesJSON = x.AttributesJSON
                    }).ToList();
            var offered = cart.Select(x => x.ProductId).ToList();
            // RunDiscount replaces the ref list with the qualifying ids; the empty coupon list
            // means only offers that need no coupon can count.
            new DiscountBuyNGetNfree(customerId, new List<string>()).RunDiscount(ref offered, shoppingCartTypeId);
            // Contains marks every line of a qualifying product, repeated lines of it included.
            cart.ForEach(x => x.BuyNGetNFree = offered.Contains(x.ProductId));
            return cart;
        }
    }
}
