/*
 * Holds one order's header: its Guids, customer, store, language and currency, billing and
 * shipping address ids, status ids, shipping provider, money totals and the paid and deleted
 * flags. Its line items and payment transactions are kept in two collections that start empty, and
 * it references an Address and a Customer record.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Order
    {
        public Order()
        {
            // Both collections start empty so items and transactions can be added to a new Order
            // without null checks.
            this.OrderItems = new HashSet<OrderItem>();
            this.PaymentTransactions = new HashSet<PaymentTransaction>();
        }

        public int OrderUID { get; set; }
        public Guid OrderGuid { get; set; }
        public string OrderGuidInt { get; set; }
        public int CustomerId { get; set; }
        public int StoreId { get; set; }
        public int CustomerLanguageId { get; set; }
        public string CustomerCurrencyCode { get; set; }
        public int BillingAddressId { get; set; }
        public int ShippingAddressId { get; set; }
        public int OrderStatusId { get; set; }
        public int ShippingStatusId { get; set; }
        public int PaymentStatusId { get; set; }
        public int ShippingProviderID { get; set; }
        /// <summary>
        /// Each amount is a separately stored decimal; none is derived from the others in this
        /// class.
        /// </summary>
        public decimal OrderSubtotalExclTax { get; set; }
        public decimal OrderSubTotalDiscountExclTax { get; set; }
        public decimal OrderShippingExclTax { get; set; }
        public decimal OrderDiscount { get; set; }
        public decimal OrderTotal { get; set; }
        public bool IsPaid { get; set; }
        public bool Deleted { get; set; }
        public DateTime CreatedOnUtc { get; set; }

        public virtual Address Address { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual ICollection<OrderItem> OrderItems { get; set; }
        public virtual ICollection<PaymentTransaction> PaymentTransactions { get; set; }
    }
}
