using System;
using System.Linq;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Utilities;

namespace BelvaNor_Lib.BL
{
    public static class Customer_BL
    {
        /// <summary>Puts a product in a customer's wishlist (type 0) or cart (type 1); the same product with the same
        /// options adds to the line's quantity in the cart. Returns the line's id, or -1 when it cannot be stored.</summary>
        public static int AddToShopingCart(int customerId, int shoppingCartTypeId, int productId, int quantity, string attributesJson)
        {
            try
            {
                using (var db = new BGEntities())
                {
                    // The options JSON is compared as stored text, so the same options serialized
                    // in another order make a separate line.
                    var item = db.ShoppingCartItems.FirstOrDefault(x => x.CustomerId == customerId && x.ShoppingCartTypeId == shoppingCartTypeId
                        && x.ProductId == productId && x.AttributesJSON == attributesJson);
                    if (item == null)
                    {
                        item = new ShoppingCartItem { CustomerId = customerId, StoreId = 1, ShoppingCartTypeId = shoppingCartTypeId, ProductId = productId,
                            Quantity = quantity, AttributesJSON = attributesJson, CreatedOnUtc = DateTime.UtcNow };
                        db.ShoppingCartItems.Add(item);
                    }
                    else if (shoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart)
                    {
                        // A wishlist line that already exists keeps its quantity; only the cart
                        // adds to it.
                        item.Quantity += quantity;
                    }
                    item.UpdatedOnUtc = DateTime.UtcNow;
                    db.SaveChanges();
                    // For a new line the Id is filled in by SaveChanges.
                    return item.Id;
                }
            }
            catch (Exception)
            {
                // Any exception, a failed save included, comes back as -1.
                return -1;
            }
        }
    }
}
