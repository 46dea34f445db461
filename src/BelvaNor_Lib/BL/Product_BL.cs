/*
 * Reads storefront catalog data through BGEntities: a product list with pictures and option
 * colors, the active brands, and one product's details. Each method opens its own context and ends
 * its queries in ToList, so callers get in-memory lists. The product list runs one query for
 * products with their language texts, then three queries keyed by the collected ids, and joins the
 * results in memory.
 */
using System.Collections.Generic;
using System.Linq;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Models;

namespace BelvaNor_Lib.BL
{
    public static class Product_BL
    {
        /// <summary>The published products of a category (0: of every category) that have a name in the language,
        /// in display order, with their published pictures and option values. Every caller passes -1 as the last argument.</summary>
        public static IEnumerable<C_ProductList> GetProductsList(int Category_UID, int LangId = 2, int unused = -1)
        {
            using (var db = new BGEntities())
            {
                // The inner join leaves out any product with no ProductLanguages row for LangId,
                // and a product with two rows in that language would be listed twice. Category_UID
                // 0 skips the category test, and Id breaks DisplayOrder ties so the order is
                // fixed.
                var products = (from p in db.Products
                                join l in db.ProductLanguages on p.Id equals l.ProductID
                                where l.LanguageID == LangId && p.Published && !p.Deleted
                                      && (Category_UID == 0 || p.Product_Category_Mapping.Any(m => m.CategoryId == Category_UID))
                                orderby p.DisplayOrder, p.Id
                                select new { p, l }).ToList();
                var ids = products.Select(x => x.p.Id).ToList();
                // There is no OrderBy here, so pictures come in database order; PhotoOrderBy is
                // only copied into each C_ProductPictures.
                var pictures = db.ProductPictures.Where(x => ids.Contains(x.ProductID) && x.Publish == true).ToList();
                // Sorting here is enough, because Where below keeps this order, so each product's
                // attributes and their values come out by DisplayOrder.
                var mappings = db.Product_ProductAttribute_Mapping.Where(m => ids.Contains(m.ProductId)).OrderBy(m => m.DisplayOrder).ToList();
                var mappingIds = mappings.Select(m => m.Id).ToList();
                var values = db.ProductAttributeValues.Where(v => mappingIds.Contains(v.ProductAttributeMappingId)).OrderBy(v => v.DisplayOrder).ToList();
                // MarkAsNew == true maps a null flag to false; of each option value only
                // ColorSquaresRgb is kept.
                return products.Select(x => new C_ProductList
                {
                    ProductUID = x.p.Id,
                    ProductName = x.l.ProductName,
                    ShortDescription = x.l.ShortDescription,
                    Sku = x.l.Sku,
                    Price = x.p.Price,
                    OldPrice = x.p.OldPrice,
                    DiscountPercentage = x.p.DiscountPercentage,
                    MarkAsNew = x.p.MarkAsNew == true,
                    BrandID = x.p.BrandID,
                    C_ProductPictures = pictures.Where(c => c.ProductID == x.p.Id)
                        .Select(c => new C_ProductPictures { PhotoName = c.PhotoName, PhotoOrderBy = c.PhotoOrderBy }).ToList(),
                    C_ProductAttributeList = mappings.Where(m => m.ProductId == x.p.Id).Select(m => new C_ProductAttributeList
                    {
                        C_ProductAttributeValueList = values.Where(v => v.ProductAttributeMappingId == m.Id)
                            .Select(v => new C_ProductAttributeValueList { ColorSquaresRgb = v.ColorSquaresRgb }).ToList()
                    }).ToList()
                }).ToList();
            }
        }

        /// <summary>The active brands with their name in the language, in display order: the shop's brand filter.</summary>
        public static System.Collections.IEnumerable GetBrands(int LangId)
        {
            using (var db = new BGEntities())
            {
                // Brands without a BrandLanguages row in LangId are left out. The anonymous
                // objects come back as a plain IEnumerable, readable only by property name.
                return (from b in db.Brands
                        join l in db.BrandLanguages on b.Id equals l.BrandID
                        where b.Active && l.LanguageID == LangId
                        orderby b.DisplayOrder, b.Id
                        select new { BrandID = b.Id, l.BrandName }).ToList();
            }
        }

        public static IEnumerable<C_ProductList> GetAllProductsList(int LangId)
        {
            return GetProductsList(0, LangId);
        }

        /// <summary>One product with its texts in the language, brand name and category names; null when there is no such product.</summary>
        public static C_ProductEntity GetProductEntity(int productId, int LangId, int unused)
        {
            using (var db = new BGEntities())
            {
                // Found by id alone: Published and Deleted are not checked, unlike
                // GetProductsList.
                var p = db.Products.FirstOrDefault(x => x.Id == productId);
                if (p == null)
                    return null;
                // With no text row in the language, an empty ProductLanguage is used, so the texts
                // take its default values instead of the method throwing.
                var l = db.ProductLanguages.FirstOrDefault(x => x.ProductID == productId && x.LanguageID == LangId) ?? new ProductLanguage();
                var categoryIds = db.Product_Category_Mapping.Where(m => m.ProductId == productId).OrderBy(m => m.DisplayOrder).Select(m => m.CategoryId).ToList();
                // Category names come from one query and are then sorted in memory by their id's
                // position in categoryIds: ids [7, 3] put category 7 first. Categories with no
                // name in the language are dropped.
                return new C_ProductEntity
                {
                    ProductUID = p.Id,
                    ProductName = l.ProductName,
                    ShortDescription = l.ShortDescription,
                    FullDescription = l.FullDescription,
                    Sku = l.Sku,
                    Price = p.Price,
                    OldPrice = p.OldPrice,
                    StockQuantity = p.StockQuantity ?? 0,
                    MarkAsNew = p.MarkAsNew == true,
                    BrandName = db.BrandLanguages.Where(b => b.BrandID == p.BrandID && b.LanguageID == LangId).Select(b => b.BrandName).FirstOrDefault(),
                    ProductCategoryList = db.CategoryLanguages.Where(c => categoryIds.Contains(c.CategoryID) && c.LanguageID == LangId).ToList()
                        .OrderBy(c => categoryIds.IndexOf(c.CategoryID)).Select(c => new C_ProductCategory { CategoryName = c.CategoryName }).ToList()
                };
            }
        }
    }
}
