/*
 * Defines two single-value enums that name picture type 2 and cart type 1.
 */
namespace BelvaNor_Lib.Utilities
{
    public static class Utility
    {
        public enum ProductPicType
        {
            Packaging = 2
        }

        public enum ShoppingCartTypes
        {
            ShoppingCart = 1
        }
    }
}
