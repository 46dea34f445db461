/*
 * Holds a shipping fee for a country, an optional state or province and an item count, with
 * references to both places.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class ShippingFee
    {
        public int ShippingFees_ID { get; set; }
        public int CountryID { get; set; }
        public int? StateProvinceID { get; set; }
        public int ShippingItemsCount { get; set; }
        public double ShippingFees { get; set; }

        public virtual StateProvince StateProvince { get; set; }
        public virtual Country Country { get; set; }
    }
}
