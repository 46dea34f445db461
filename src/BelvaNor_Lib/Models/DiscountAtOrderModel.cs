/*
 * Carries a price before a discount, the discount amount, and the price after it.
 */
namespace BelvaNor_Lib.Models
{
    public class DiscountAtOrderModel
    {
        public decimal priceBeforeDiscount { get; set; }
        public decimal discountValue { get; set; }
        public decimal priceAfterDiscount { get; set; }
    }
}
