/*
 * Links one customer to one role by their ids, recording who added the link and when, and
 * references the Customer record.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Customer_CustomerRole_Mapping
    {
        public int Customer_Id { get; set; }
        public int CustomerRole_Id { get; set; }
        public int AddedBy { get; set; }
        public DateTime DateAdded { get; set; }

        public virtual Customer Customer { get; set; }
    }
}
