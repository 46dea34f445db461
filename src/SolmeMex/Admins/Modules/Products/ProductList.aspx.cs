/*
 * Runs an admin product list page. On first load it fills a category drop-down as an indented
 * tree, a brand drop-down, and a repeater of products. The repeater is rebuilt whenever either
 * drop-down changes or a row command runs. FillGrid reads the selected values of both drop-downs,
 * where "0" means no filter. Deletes remove a product's picture, specification, category,
 * manufacturer and language rows together with the product, then remove its image folder on disk.
 * Each method opens and disposes its own database context, except the recursive category helper,
 * which uses its caller's context.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins.Modules.Products
{
    public partial class ProductList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are built only on the first request; on postbacks the event handlers call
            // FillGrid instead.
            if (!IsPostBack)
            {

                using (BGEntities dbContext = new BGEntities())
                {
                    dbContext.Database.CommandTimeout = 120;
                    dbContext.Configuration.AutoDetectChangesEnabled = false;
                    dbContext.Configuration.ValidateOnSaveEnabled = false;
                }

                // Order matters: FillGrid converts both drop-downs' SelectedValue to int, and an
                // empty list yields an empty string, which Convert.ToInt32 rejects.
                FillParent();
                FillBrand();
                FillGrid();
            }
        }

        /// <summary>
        /// Builds a flattened category tree. It starts with an "All" item of value 0, then adds
        /// each root, prefixed "__", followed depth-first by its descendants. For example, root
        /// Shoes, child Boots and grandchild Winter give "__Shoes", "____Boots" and "______Winter".
        /// </summary>
        protected void FillParent()
        {
            using (BGEntities dbContext = new BGEntities())
            {
                using (dbContext)
                {
                    ListItem listItem0 = new ListItem();
                    listItem0.Text = "-All Categories-";
                    listItem0.Value = "0";

                    DdlParentCategory.Items.Add(listItem0);

                    // A category with several language rows yields one row per language, so a root
                    // can be listed more than once.
                    var query = dbContext.Categories.Join(dbContext.CategoryLanguages,
                        x => x.Id, y => y.CategoryID,
                        (x, y) => new { x, y }).OrderBy(h => h.x.DisplayOrder);

                    var result = query.Select(h => new { Id = h.x.Id, Name = h.y.CategoryName, ParentCategoryId = h.x.ParentCategoryId }).ToList();
                    foreach (var item in result)
                    {
                        // Only roots (ParentCategoryId 0) are added here; the recursive call puts
                        // each child directly under its parent.
                        if (item.ParentCategoryId == 0)
                        {
                            ListItem listItem = new ListItem();
                            listItem.Text = "__" + item.Name;
                            listItem.Value = Convert.ToString(item.Id);
                            DdlParentCategory.Items.Add(listItem);
                            PopulateSublistItem2(item.Id, DdlParentCategory, "____", dbContext);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the direct children of category PageID in DisplayOrder, each prefixed by level. It
        /// then recurses into each child with two more underscores. Recursion ends at categories
        /// with no children, and each child costs one extra name query on the shared context.
        /// </summary>
        protected void PopulateSublistItem2(int PageID, DropDownList DDL, string level, BGEntities DbContext)
        {
            var subCategories = (from c in DbContext.Categories where c.ParentCategoryId == PageID orderby c.DisplayOrder select c).ToList();
            foreach (var subCategory in subCategories.ToList())
            {
                ListItem listItem = new ListItem();
                // Takes the first language row's name; with none, the name is null and the text is
                // only the prefix.
                listItem.Text = level + DbContext.CategoryLanguages.Where(y => y.CategoryID == subCategory.Id).Select(y => y.CategoryName).FirstOrDefault();
                listItem.Value = Convert.ToString(subCategory.Id);
                DDL.Items.Add(listItem);
                this.PopulateSublistItem2(subCategory.Id, DDL, level + "__", DbContext);
            }
        }
        /// <summary>
        /// Binds one item per brand and language pair, with text from BrandName and the brand Id as
        /// value. The "-All Brand-" item is inserted after DataBind because binding replaces the
        /// existing items.
        /// </summary>
        protected void FillBrand()
        {
            using (BGEntities dbContext = new BGEntities())
            {
                var query = dbContext.Brands.Join(dbContext.BrandLanguages,
                        x => x.Id, y => y.BrandID,
                        (x, y) => new { x, y }).Select(h => new { name = h.y.BrandName, id = h.x.Id }).ToList();
                DdlBrand.DataTextField = "name";
                DdlBrand.DataValueField = "id";
                DdlBrand.DataSource = query;
                DdlBrand.DataBind();
                DdlBrand.Items.Insert(0, new ListItem("-All Brand-", "0"));
            }
        }

        protected void FillGrid()
        {
            using (BGEntities dbContext = new BGEntities())
            {
                using (dbContext)
                {
                    dbContext.Database.CommandTimeout = 120;
                    dbContext.Configuration.AutoDetectChangesEnabled = false;
                    dbContext.Configuration.ValidateOnSaveEnabled = false;
                    // Products with several language rows appear once per language, sorted by
                    // product name.
                    var query = dbContext.Products.Join(dbContext.ProductLanguages,
                        c => c.Id, x => x.ProductID,
                        (c, x) => new { c, x }).OrderBy(h => h.x.ProductName);

                    // The projection stays a query. BrandName takes the first brand language row,
                    // and MainImage takes the picture with the lowest PhotoOrderBy. The filters
                    // below join the same SQL, which runs only at ToList.
                    var result = query.Select(
                            h => new
                            {
                                ProductName = h.x.ProductName,
                                Sku = h.x.Sku,
                                Id = h.c.Id,
                                Published = h.c.Published,
                                StockQuantity = h.c.StockQuantity,
                                BrandID = h.c.BrandID,
                                BrandName = dbContext.BrandLanguages.Where(w => w.BrandID == h.c.BrandID).FirstOrDefault().BrandName,
                                MainImage = (from s in h.c.ProductPictures orderby s.PhotoOrderBy select s.PhotoName).FirstOrDefault(),
                                Product_Category_Mapping = h.c.Product_Category_Mapping,
                                ShowOnHomePage = h.c.ShowOnHomePage,
                            });
                    // Matches products mapped directly to the chosen category; products mapped
                    // only to its subcategories are not included.
                    if (DdlParentCategory.SelectedValue != "0")
                    {
                        int CatID = Convert.ToInt32(DdlParentCategory.SelectedValue);
                        result = result.Where(v => v.Product_Category_Mapping.Where(d => d.CategoryId == CatID).Any());
                    }
                    if (DdlBrand.SelectedValue != "0")
                    {
                        int BrandID = Convert.ToInt32(DdlBrand.SelectedValue);
                        result = result.Where(w => w.BrandID == BrandID);
                    }
                    // The results are materialized here, while the context is still open; the
                    // context is disposed when the using block ends.
                    Repeater_ProductsList.DataSource = result.ToList();
                    Repeater_ProductsList.DataBind();
                }
            }
        }

        /// <summary>
        /// Deletes every product one at a time, saving after each one and then removing that
        /// product's image folder.
        /// </summary>
        protected void BtnDeleteAll_Click(object sender, EventArgs e)
        {
            using (BGEntities dbContext = new BGEntities())
            {
                List<Product> List = dbContext.Products.ToList();
                if (List != null)
                {
                    foreach (var s in List)
                    {

                        // The five related collections are marked for removal with the product, so
                        // a single SaveChanges deletes them together.
                        dbContext.ProductPictures.RemoveRange(s.ProductPictures);
                        dbContext.Product_SpecificationAttribute_Mapping.RemoveRange(s.Product_SpecificationAttribute_Mapping);
                        dbContext.Product_Category_Mapping.RemoveRange(s.Product_Category_Mapping);
                        dbContext.Product_Manufacturer_Mapping.RemoveRange(s.Product_Manufacturer_Mapping);
                        dbContext.ProductLanguages.RemoveRange(s.ProductLanguages);
                        dbContext.Products.Remove(s);
                        // SaveChanges returns the number of rows written, so this branch runs
                        // whenever the save does not throw.
                        if (dbContext.SaveChanges() != -1)
                        {
                            // The folder is the mapped ProductsImagesUploadPath setting plus
                            // "/Files/Products/" and the Id; for Id 42 that ends in
                            // "/Files/Products/42". The whole tree under it is deleted.
                            if (System.IO.Directory.Exists(MapPath(Common.GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + s.Id.ToString())))
                            {
                                System.IO.Directory.Delete(MapPath(Common.GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + s.Id.ToString()), true);
                            }
                            FillGrid();
                        }
                    }
                    // Rebinds once more after the loop so the repeater reflects the final state,
                    // including when there were no products.
                    FillGrid();
                }
            }
        }

        protected void DdlParentCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both filter handlers rebuild the grid using the current selection of both drop-downs
            // together.
            FillGrid();
        }

        protected void DdlBrand_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillGrid();
        }

        protected void Repeater_ProductsList_ItemCommand1(object source, RepeaterCommandEventArgs e)
        {
            // CommandArgument carries the product Id for all three commands.
            switch (e.CommandName)
            {
                case "Del":
                    int UID = Convert.ToInt32(e.CommandArgument);
                    using (BGEntities dbContext = new BGEntities())
                    {
                        // An Id with no matching product is ignored and the grid is left
                        // unchanged.
                        Product Product = dbContext.Products.Where(x => x.Id == UID).FirstOrDefault();

                        if (Product != null)
                        {
                            // Same cascade as the delete-all loop: the product's related rows,
                            // then the product, then its image folder.
                            dbContext.ProductPictures.RemoveRange(Product.ProductPictures);
                            dbContext.Product_SpecificationAttribute_Mapping.RemoveRange(Product.Product_SpecificationAttribute_Mapping);
                            dbContext.Product_Category_Mapping.RemoveRange(Product.Product_Category_Mapping);
                            dbContext.Product_Manufacturer_Mapping.RemoveRange(Product.Product_Manufacturer_Mapping);
                            dbContext.ProductLanguages.RemoveRange(Product.ProductLanguages);
                            dbContext.Products.Remove(Product);
                            if (dbContext.SaveChanges() != -1)
                            {
                                if (System.IO.Directory.Exists(MapPath(Common.GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + Product.Id.ToString())))
                                {
                                    System.IO.Directory.Delete(MapPath(Common.GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + Product.Id.ToString()), true);
                                }
                                FillGrid();
                            }
                        }
                    }
                    break;
                case "Publish":
                    using (BGEntities dbContext = new BGEntities())
                    {
                        int productID = Convert.ToInt32(e.CommandArgument);
                        // Find returns the tracked entity if there is one and otherwise queries by
                        // key; the flag is then inverted, so a second click restores it.
                        var product = dbContext.Products.Find(productID);
                        product.Published = !product.Published;
                        dbContext.SaveChanges();
                        FillGrid();
                    }
                    break;
                case "ShowOnHomePage":
                    using (BGEntities dbContext = new BGEntities())
                    {
                        int productID = Convert.ToInt32(e.CommandArgument);
                        var product = dbContext.Products.Find(productID);
                        // Toggles the home-page flag the same way, then rebinds so the row shows
                        // the new value.
                        product.ShowOnHomePage = !product.ShowOnHomePage;
                        dbContext.SaveChanges();
                        FillGrid();
                    }
                    break;
            }
        }
    }
}
