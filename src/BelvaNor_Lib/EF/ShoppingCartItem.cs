/*
 * Holds one cart entry: customer, store, cart type and product ids, quantity, an attributes JSON
 * string and UTC times, with a reference to the Product.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class ShoppingCartItem
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        public int StoreId { get; set; }
        public int ShoppingCartTypeId { get; set; }
        public int ProductId { get; set; }
        public int Quantity { get; set; }
        public string AttributesJSON { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public virtual Product Product { get; set; }
    }
}
