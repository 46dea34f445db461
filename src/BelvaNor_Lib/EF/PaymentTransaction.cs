/*
 * Holds only a transaction's Id and the OrderId it belongs to.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class PaymentTransaction
    {
        public int Id { get; set; }
        public int OrderId { get; set; }
    }
}
