/*
 * Holds one product's catalogue data: brand id, prices and discount percentage, stock levels,
 * display and home-page flags, optional new-marking and availability windows in UTC, button and
 * pre-order options, a download link, timestamps, a deleted flag and a visitor count. Its
 * translations, pictures, category, manufacturer and specification links are held in five
 * collections.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Product
    {
        public Product()
        {
            // All five collections start empty so a new Product can have related entries added or
            // enumerated without null checks.
            this.ProductLanguages = new HashSet<ProductLanguage>();
            this.ProductPictures = new HashSet<ProductPicture>();
            this.Product_Category_Mapping = new HashSet<Product_Category_Mapping>();
            this.Product_Manufacturer_Mapping = new HashSet<Product_Manufacturer_Mapping>();
            this.Product_SpecificationAttribute_Mapping = new HashSet<Product_SpecificationAttribute_Mapping>();
        }

        public int Id { get; set; }
        public int BrandID { get; set; }
        public decimal Price { get; set; }
        public decimal OldPrice { get; set; }
        public decimal DiscountPercentage { get; set; }
        /// <summary>
        /// Nullable, so stock can be unknown (null) as distinct from 0, while MinStockQuantity is
        /// not nullable.
        /// </summary>
        public int? StockQuantity { get; set; }
        public int MinStockQuantity { get; set; }
        public int DisplayOrder { get; set; }
        public bool Published { get; set; }
        public bool ShowOnHomePage { get; set; }
        /// <summary>
        /// The new-marking and availability start and end times are all nullable, so any of those
        /// bounds may be absent.
        /// </summary>
        public bool? MarkAsNew { get; set; }
        public DateTime? MarkAsNewStartDateTimeUtc { get; set; }
        public DateTime? MarkAsNewEndDateTimeUtc { get; set; }
        public DateTime? AvailableStartDateTimeUtc { get; set; }
        public DateTime? AvailableEndDateTimeUtc { get; set; }
        public bool? DisableBuyButton { get; set; }
        public bool? DisableWishlistButton { get; set; }
        public bool? AvailableForPreOrder { get; set; }
        public bool? CallForPrice { get; set; }
        public string DownloadFileURL { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public bool Deleted { get; set; }
        public int? VisitorCounter { get; set; }

        public virtual ICollection<ProductLanguage> ProductLanguages { get; set; }
        public virtual ICollection<ProductPicture> ProductPictures { get; set; }
        public virtual ICollection<Product_Category_Mapping> Product_Category_Mapping { get; set; }
        public virtual ICollection<Product_Manufacturer_Mapping> Product_Manufacturer_Mapping { get; set; }
        public virtual ICollection<Product_SpecificationAttribute_Mapping> Product_SpecificationAttribute_Mapping { get; set; }
    }
}
