/*
 * Flattens one product for display: id, name, descriptions, Sku, prices, stock, new flag, brand
 * name and a list of category names.
 */
using System.Collections.Generic;

namespace BelvaNor_Lib.Models
{
    public class C_ProductEntity
    {
        public int ProductUID { get; set; }
        public string ProductName { get; set; }
        public string ShortDescription { get; set; }
        public string FullDescription { get; set; }
        public string Sku { get; set; }
        public decimal Price { get; set; }
        public decimal OldPrice { get; set; }
        /// <summary>
        /// StockQuantity and MarkAsNew are non-nullable here, unlike their Product counterparts.
        /// </summary>
        public int StockQuantity { get; set; }
        public bool MarkAsNew { get; set; }
        public string BrandName { get; set; }
        public List<C_ProductCategory> ProductCategoryList { get; set; }
    }
}
