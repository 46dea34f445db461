/*
 * Holds one order line: its Guid, order and product ids, quantity, unit and line prices, and an
 * attributes string, with references to its Order and Product.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class OrderItem
    {
        public int Id { get; set; }
        public Guid OrderItemGuid { get; set; }
        public int OrderId { get; set; }
        public int ProductId { get; set; }
        public int Quantity { get; set; }
        public decimal UnitPriceExclTax { get; set; }
        public decimal PriceExclTax { get; set; }
        public string AttributesXml { get; set; }

        public virtual Order Order { get; set; }
        public virtual Product Product { get; set; }
    }
}
