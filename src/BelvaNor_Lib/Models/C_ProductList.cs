/*
 * Carries one product for listings: id, name, short description, Sku, prices, discount percentage,
 * new flag and brand id, plus lists of pictures and attribute groups.
 */
using System.Collections.Generic;

namespace BelvaNor_Lib.Models
{
    public class C_ProductList
    {
        public int ProductUID { get; set; }
        public string ProductName { get; set; }
        public string ShortDescription { get; set; }
        public string Sku { get; set; }
        public decimal Price { get; set; }
        public decimal OldPrice { get; set; }
        public decimal DiscountPercentage { get; set; }
        public bool MarkAsNew { get; set; }
        public int BrandID { get; set; }
        /// <summary>
        /// Neither list is initialised, so both are null until assigned.
        /// </summary>
        public List<C_ProductPictures> C_ProductPictures { get; set; }
        public List<C_ProductAttributeList> C_ProductAttributeList { get; set; }
    }
}
