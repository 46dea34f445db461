/*
 * EF6 code-first context over an existing database: it exposes one DbSet per table or view, and
 * OnModelCreating sets the naming, decimal and delete conventions, declares the keys EF cannot
 * infer, and wires the foreign keys the business code navigates, such as Order to its billing
 * Address and OrderItem to Product. EF builds this model once per context type and caches it.
 * Schema creation is switched off, so every mapping must match tables that already exist.
 */
namespace BelvaNor_Lib.EF
{
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;

    public partial class BGEntities : DbContext
    {
        static BGEntities()
        {
            // Null switches off database initialization, so EF never creates, migrates or checks
            // the schema against the model; a mismatch shows only as query or save errors.
            Database.SetInitializer<BGEntities>(null);
        }

        /// <summary>
        /// Reads the connection string named BGEntities from the config file; the name= form throws
        /// if that entry is missing instead of choosing a database by convention.
        /// </summary>
        public BGEntities()
            : base("name=BGEntities")
        {
        }

        public virtual DbSet<Address> Addresses { get; set; }
        public virtual DbSet<BlogCategory> BlogCategories { get; set; }
        public virtual DbSet<BlogPhoto> BlogPhotos { get; set; }
        public virtual DbSet<Blog> Blogs { get; set; }
        public virtual DbSet<BlogVideo> BlogVideos { get; set; }
        public virtual DbSet<BrandLanguage> BrandLanguages { get; set; }
        public virtual DbSet<Brand> Brands { get; set; }
        public virtual DbSet<Category> Categories { get; set; }
        public virtual DbSet<CategoryLanguage> CategoryLanguages { get; set; }
        public virtual DbSet<Country> Countries { get; set; }
        public virtual DbSet<CustomerAddress> CustomerAddresses { get; set; }
        public virtual DbSet<Customer_CustomerRole_Mapping> Customer_CustomerRole_Mapping { get; set; }
        public virtual DbSet<CustomerRole> CustomerRoles { get; set; }
        public virtual DbSet<Customer> Customers { get; set; }
        public virtual DbSet<Discount_AppliedToProducts> Discount_AppliedToProducts { get; set; }
        public virtual DbSet<Discount_ByNgetN_List> Discount_ByNgetN_List { get; set; }
        public virtual DbSet<DiscountLanguage> DiscountLanguages { get; set; }
        public virtual DbSet<Discount> Discounts { get; set; }
        public virtual DbSet<DiscountType> DiscountTypes { get; set; }
        public virtual DbSet<HomeSlide> HomeSlides { get; set; }
        public virtual DbSet<Language> Languages { get; set; }
        public virtual DbSet<Menu> Menus { get; set; }
        public virtual DbSet<OrderItem> OrderItems { get; set; }
        public virtual DbSet<Order> Orders { get; set; }
        public virtual DbSet<ProductAttributeLanguage> ProductAttributeLanguages { get; set; }
        public virtual DbSet<ProductAttribute> ProductAttributes { get; set; }
        public virtual DbSet<ProductAttributeValue> ProductAttributeValues { get; set; }
        public virtual DbSet<Product_Category_Mapping> Product_Category_Mapping { get; set; }
        public virtual DbSet<ProductLanguage> ProductLanguages { get; set; }
        public virtual DbSet<Product_Manufacturer_Mapping> Product_Manufacturer_Mapping { get; set; }
        public virtual DbSet<ProductPicture> ProductPictures { get; set; }
        public virtual DbSet<Product_ProductAttribute_Mapping> Product_ProductAttribute_Mapping { get; set; }
        public virtual DbSet<ProductReview> ProductReviews { get; set; }
        public virtual DbSet<Product> Products { get; set; }
        public virtual DbSet<Product_SpecificationAttribute_Mapping> Product_SpecificationAttribute_Mapping { get; set; }
        public virtual DbSet<RelatedProduct> RelatedProducts { get; set; }
        public virtual DbSet<Reference> References { get; set; }
        public virtual DbSet<RoleMenu> RoleMenus { get; set; }
        public virtual DbSet<ShippingFee> ShippingFees { get; set; }
        public virtual DbSet<ShoppingCartItem> ShoppingCartItems { get; set; }
        public virtual DbSet<SocialMedia> SocialMedias { get; set; }
        public virtual DbSet<SpecificationAttributeLanguage> SpecificationAttributeLanguages { get; set; }
        public virtual DbSet<SpecificationAttributeOption> SpecificationAttributeOptions { get; set; }
        public virtual DbSet<SpecificationAttribute> SpecificationAttributes { get; set; }
        public virtual DbSet<StateProvince> StateProvinces { get; set; }
        public virtual DbSet<WPM_Archives> WPM_Archives { get; set; }
        public virtual DbSet<WPM_Pages> WPM_Pages { get; set; }
        /// <summary>
        /// The V_ sets map views as if they were tables, so EF tracks their rows by key like any
        /// entity.
        /// </summary>
        public virtual DbSet<V_BestSeller> V_BestSeller { get; set; }
        public virtual DbSet<V_CategouryPopulateList> V_CategouryPopulateList { get; set; }
        public virtual DbSet<V_Customers> V_Customers { get; set; }
        public virtual DbSet<V_RecentBlog> V_RecentBlog { get; set; }
        public virtual DbSet<V_RoleMenu> V_RoleMenu { get; set; }

        protected override void OnModelCreating(DbModelBuilder m)
        {
            // Every table and view is looked up in the public schema unless a mapping names
            // another.
            m.HasDefaultSchema("public");
            // Table names equal class names: Address maps to table Address, not Addresses.
            m.Conventions.Remove<PluralizingTableNameConvention>();
            // EF then does not mark required one-to-many relations as cascade delete, so deleting
            // a principal does not delete its dependents with it.
            m.Conventions.Remove<OneToManyCascadeDeleteConvention>();
            // Every decimal property is declared with 18 digits, 4 of them after the point,
            // leaving 14 before it.
            m.Properties<decimal>().Configure(c => c.HasPrecision(18, 4));

            // Explicit keys for types whose key is not named Id or {Type}Id; types not listed,
            // such as Address with its Id, rely on that convention.
            m.Entity<Blog>().HasKey(x => x.BlogUID);
            m.Entity<BlogCategory>().HasKey(x => x.ID);
            m.Entity<BlogPhoto>().HasKey(x => x.PhotoID);
            m.Entity<BlogVideo>().HasKey(x => x.VideoUID);
            // Composite keys list their columns in key order, the order Find expects:
            // Find(brandId, languageId) for BrandLanguage.
            m.Entity<BrandLanguage>().HasKey(x => new { x.BrandID, x.LanguageID });
            m.Entity<CategoryLanguage>().HasKey(x => new { x.CategoryID, x.LanguageID });
            m.Entity<CustomerAddress>().HasKey(x => new { x.Customer_Id, x.Address_Id });
            m.Entity<Customer_CustomerRole_Mapping>().HasKey(x => new { x.Customer_Id, x.CustomerRole_Id });
            m.Entity<Discount>().HasKey(x => x.DiscountUID);
            m.Entity<DiscountLanguage>().HasKey(x => new { x.DiscountID, x.DiscountLanguageID });
            m.Entity<DiscountType>().HasKey(x => x.DiscountTypeUID);
            m.Entity<Discount_AppliedToProducts>().HasKey(x => new { x.Discount_Id, x.Product_Id });
            m.Entity<HomeSlide>().HasKey(x => x.SlideUID);
            m.Entity<Language>().HasKey(x => x.LangUID);
            m.Entity<Menu>().HasKey(x => x.MenuUID);
            m.Entity<Order>().HasKey(x => x.OrderUID);
            m.Entity<ProductAttributeLanguage>().HasKey(x => new { x.ProductAttributeID, x.LanguageID });
            // One name row per product and language, which is why SaveSiteMenu groups
            // ProductLanguages by ProductID.
            m.Entity<ProductLanguage>().HasKey(x => new { x.ProductID, x.LanguageID });
            m.Entity<ProductPicture>().HasKey(x => x.PhotoID);
            m.Entity<Product_Category_Mapping>().HasKey(x => new { x.ProductId, x.CategoryId });
            m.Entity<RelatedProduct>().HasKey(x => new { x.ProductId1, x.ProductId2 });
            m.Entity<RoleMenu>().HasKey(x => new { x.RoleUID, x.MenuUID });
            m.Entity<ShippingFee>().HasKey(x => x.ShippingFees_ID);
            m.Entity<SocialMedia>().HasKey(x => x.SocialID);
            m.Entity<SpecificationAttributeLanguage>().HasKey(x => new { x.SpecificationAttributeID, x.LanguageID });
            m.Entity<WPM_Pages>().HasKey(x => x.Wpm_PageUID);
            m.Entity<V_BestSeller>().HasKey(x => x.ProductUID);
            m.Entity<V_RecentBlog>().HasKey(x => x.BlogUID);
            // V_RoleMenu rows are unique per menu and role, the rows SaveAppMenu turns into a
            // role's menu.
            m.Entity<V_RoleMenu>().HasKey(x => new { x.MenuUID, x.RoleUID });

            // FK mappings also let SaveChanges resolve FK values the pages copy from a still-unsaved principal (x.ProductId = newProduct.Id)
            m.Entity<Address>().HasRequired(x => x.Country).WithMany().HasForeignKey(x => x.CountryId);
            // HasOptional pairs with the nullable StateProvinceId, so an address may have no
            // state, while HasRequired relations such as Country need a value in their FK.
            m.Entity<Address>().HasOptional(x => x.StateProvince).WithMany().HasForeignKey(x => x.StateProvinceId);
            // WithMany() with no argument means the principal, here Customer, has no collection
            // back to its dependents.
            m.Entity<Blog>().HasRequired(x => x.Customer).WithMany().HasForeignKey(x => x.UserID);
            // HasMany(...).WithRequired() maps a collection on the principal whose rows have no
            // navigation back, only the FK property.
            m.Entity<Brand>().HasMany(x => x.BrandLanguages).WithRequired().HasForeignKey(x => x.BrandID);
            m.Entity<Category>().HasMany(x => x.CategoryLanguages).WithRequired().HasForeignKey(x => x.CategoryID);
            m.Entity<CategoryLanguage>().HasRequired(x => x.Language).WithMany().HasForeignKey(x => x.LanguageID);
            m.Entity<CustomerAddress>().HasRequired(x => x.Address).WithMany().HasForeignKey(x => x.Address_Id);
            // Both ends are navigable here: Customer.Customer_CustomerRole_Mapping lists a
            // customer's role rows.
            m.Entity<Customer_CustomerRole_Mapping>().HasRequired(x => x.Customer).WithMany(x => x.Customer_CustomerRole_Mapping).HasForeignKey(x => x.Customer_Id);
            m.Entity<Discount>().HasMany(x => x.DiscountLanguages).WithRequired().HasForeignKey(x => x.DiscountID);
            m.Entity<Discount>().HasRequired(x => x.DiscountType).WithMany().HasForeignKey(x => x.DiscountTypeID);
            m.Entity<Discount_AppliedToProducts>().HasRequired(x => x.Product).WithMany().HasForeignKey(x => x.Product_Id);
            // An order's Address navigation is its billing address, joined on BillingAddressId,
            // the same id Order_BL reads directly.
            m.Entity<Order>().HasRequired(x => x.Address).WithMany().HasForeignKey(x => x.BillingAddressId);
            m.Entity<Order>().HasRequired(x => x.Customer).WithMany().HasForeignKey(x => x.CustomerId);
            m.Entity<Order>().HasMany(x => x.PaymentTransactions).WithRequired().HasForeignKey(x => x.OrderId);
            // Order.OrderItems and OrderItem.Order are the two ends of one relation on OrderId,
            // which holds the order's OrderUID key.
            m.Entity<OrderItem>().HasRequired(x => x.Order).WithMany(x => x.OrderItems).HasForeignKey(x => x.OrderId);
            // OrderItem.Product is the path OrderDetails follows to the product's pictures and
            // language rows.
            m.Entity<OrderItem>().HasRequired(x => x.Product).WithMany().HasForeignKey(x => x.ProductId);
            m.Entity<Product>().HasMany(x => x.ProductPictures).WithRequired().HasForeignKey(x => x.ProductID);
            m.Entity<Product>().HasMany(x => x.Product_Manufacturer_Mapping).WithRequired().HasForeignKey(x => x.ProductId);
            m.Entity<Product>().HasMany(x => x.Product_SpecificationAttribute_Mapping).WithRequired().HasForeignKey(x => x.ProductId);
            m.Entity<ProductAttribute>().HasMany(x => x.ProductAttributeLanguages).WithRequired().HasForeignKey(x => x.ProductAttributeID);
            m.Entity<ProductAttributeValue>().HasRequired(x => x.Product_ProductAttribute_Mapping).WithMany().HasForeignKey(x => x.ProductAttributeMappingId);
            m.Entity<ProductLanguage>().HasRequired(x => x.Product).WithMany(x => x.ProductLanguages).HasForeignKey(x => x.ProductID);
            m.Entity<ProductReview>().HasRequired(x => x.Customer).WithMany().HasForeignKey(x => x.CustomerId);
            // Product_Category_Mapping is a join entity with its own set rather than a hidden
            // many-to-many table.
            m.Entity<Product_Category_Mapping>().HasRequired(x => x.Product).WithMany(x => x.Product_Category_Mapping).HasForeignKey(x => x.ProductId);
            m.Entity<Product_Category_Mapping>().HasRequired(x => x.Category).WithMany().HasForeignKey(x => x.CategoryId);
            m.Entity<Product_ProductAttribute_Mapping>().HasRequired(x => x.ProductAttribute).WithMany().HasForeignKey(x => x.ProductAttributeId);
            m.Entity<Product_SpecificationAttribute_Mapping>().HasOptional(x => x.SpecificationAttributeOption).WithMany().HasForeignKey(x => x.SpecificationAttributeOptionId);
            m.Entity<ShippingFee>().HasRequired(x => x.Country).WithMany().HasForeignKey(x => x.CountryID);
            // Optional relation with an inverse collection: StateProvince.ShippingFees lists the
            // fees for a state, while a fee may have no state at all.
            m.Entity<ShippingFee>().HasOptional(x => x.StateProvince).WithMany(x => x.ShippingFees).HasForeignKey(x => x.StateProvinceID);
            // ShoppingCartItem.Product is what GetShoppingCart follows for the product's price and
            // names.
            m.Entity<ShoppingCartItem>().HasRequired(x => x.Product).WithMany().HasForeignKey(x => x.ProductId);
            m.Entity<SpecificationAttributeLanguage>().HasRequired(x => x.Language).WithMany(x => x.SpecificationAttributeLanguages).HasForeignKey(x => x.LanguageID);
        }
    }
}
