/*
 * Holds a state or province's country id and name, with a collection of ShippingFee records.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class StateProvince
    {
        public StateProvince()
        {
            // Starts empty so the collection is not null on a new instance.
            this.ShippingFees = new HashSet<ShippingFee>();
        }

        public int Id { get; set; }
        public int CountryId { get; set; }
        public string Name { get; set; }

        public virtual ICollection<ShippingFee> ShippingFees { get; set; }
    }
}
