namespace BelvaNor_Lib.Models
{
    /// <summary>One chosen product option of a cart line, kept as JSON in ShoppingCartItem.AttributesJSON.</summary>
    public class ShoppingCartItemAttributes
    {
        public int attributeId { get; set; }
        public string attributeName { get; set; }
        public int attributeValueId { get; set; }
        public string freeTextValue { get; set; }
    }
}
