/*
 * Links a customer id to an address id, marking whether that address is primary and when the link
 * was added.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class CustomerAddress
    {
        public int Customer_Id { get; set; }
        public int Address_Id { get; set; }
        public bool IsPrimary { get; set; }
        public DateTime AddDate { get; set; }

        public virtual Address Address { get; set; }
    }
}
