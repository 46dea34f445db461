namespace BelvaNor_Lib.Models
{
    /// <summary>A cart or wishlist line with its product's name and current price.</summary>
    public class C_Customer_ShoppingCartItem
    {
        public int CartItemUID { get; set; }
        public int CustomerId { get; set; }
        public int ProductId { get; set; }
        public string productName { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public string AttributesJSON { get; set; }
        /// <summary>A buy-N-get-N-free offer gives this line one free unit.</summary>
        public bool BuyNGetNFree { get; set; }
    }
}
