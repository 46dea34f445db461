/*
 * Holds one discount's settings: its type, percentage or fixed amount, caps and minimum order,
 * date window, coupon settings, usage limits and flags, with translated texts in DiscountLanguages
 * and a reference to its DiscountType.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Discount
    {
        public Discount()
        {
            // Starts the translations collection empty so a new Discount can be filled without a
            // null check.
            this.DiscountLanguages = new HashSet<DiscountLanguage>();
        }

        public int DiscountUID { get; set; }
        public int DiscountTypeID { get; set; }
        /// <summary>
        /// DiscountPercentage and DiscountAmount are both non-nullable decimals, so each holds a
        /// value, 0 if unset, whatever this flag says.
        /// </summary>
        public bool UsePercentage { get; set; }
        public decimal DiscountPercentage { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal MaximumDiscountAmount { get; set; }
        public decimal OrderMinimumAmount { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool RequiresCouponCode { get; set; }
        public string CouponCode { get; set; }
        public int DiscountLimitationId { get; set; }
        public int LimitationTimes { get; set; }
        public bool IsFirstOrder { get; set; }
        public bool NotApplayToProductHaveOldPrice { get; set; }
        public bool Active { get; set; }

        public virtual ICollection<DiscountLanguage> DiscountLanguages { get; set; }
        public virtual DiscountType DiscountType { get; set; }
    }
}
