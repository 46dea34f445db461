/*
 * Renders a product listing page. On the first request it takes an optional category ID from the
 * route, fills the product grid, the side list and the count label, and binds the category menu.
 * The filter state lives in hidden fields that survive postbacks: category, brand, color, size and
 * price. Each event handler changes those fields and then calls FillProductShop again.
 * FillProductShop reads all the fields, loads the products through Product_BL, sorts them by the
 * order dropdown, filters them and rebinds both repeaters. Product repeater commands add an item
 * to the signed-in customer's list, or send guests to registration.
 */
using BelvaNor.Services.Controller;
using BelvaNor_Lib;
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.Models;
using BelvaNor_Lib.BL;

namespace SolmeMex.Language.En.ShopProducts
{
    public partial class Shop : System.Web.UI.Page
    {
        /// <summary>
        /// Binding happens only on the first request. On postbacks nothing is rebound here; each
        /// handler calls FillProductShop itself after it updates the hidden fields it owns.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // When the route carries an ID, it seeds the category filter. For example, a route
                // value of 7 makes HfCategoryID "7" before FillProductShop reads it, so this must
                // run before the fill calls.
                if (this.Page.RouteData.Values["ID"] != "" && this.Page.RouteData.Values["ID"] != null)
                    HfCategoryID.Value = this.Page.RouteData.Values["ID"].ToString();

                FillProductShop();
                FillProductCategory();

            }
        }

        /// <summary>
        /// Builds the listing from the current hidden-field state in four steps: it parses the
        /// filters, fetches and sorts the products, picks one of three binding branches, then binds
        /// the main repeater, the side repeater and the count label.
        /// </summary>
        protected void FillProductShop()
        {
            using (var Belvanor = new BGEntities())
            {
                // Zero or an empty string marks a filter as unset. The branch test further down
                // treats any other value as an active filter.
                int ProductID = 0;
                int CategoryId = 0;
                int BrandId = 0;
                string IdAttributeColor = "";
                string IdAttributeSize = "";
                int ProductPrice = 0;

                var ListProductShop = new List<C_ProductList>();
                if (HfLoadMore_Btn.Value != "")
                {
                    var page = Convert.ToInt32(HfLoadMore_Btn.Value);
                }


                // The ID is checked against CategoryLanguages. If no row matches, FirstOrDefault
                // returns 0, so an unknown category behaves like no category. A non-numeric field
                // value makes Convert.ToInt32 throw FormatException.
                if (HfCategoryID.Value != "")
                {
                    var CateId = Convert.ToInt32(HfCategoryID.Value);
                    CategoryId = Belvanor.CategoryLanguages.Where(i => i.CategoryID == CateId).Select(i => i.CategoryID).FirstOrDefault();

                }


                // Same check as for the category: a brand ID with no matching Brands row falls
                // back to 0, which leaves the brand filter unset.
                if (HfBrandID.Value != "")
                {
                    var Brand_ID = Convert.ToInt32(HfBrandID.Value);
                    BrandId = Belvanor.Brands.Where(i => i.Id == Brand_ID).Select(i => i.Id).FirstOrDefault();
                }

                if (HfAttributeColor.Value != "")
                {
                    IdAttributeColor = HfAttributeColor.Value;
                }


                if (HfAttributeSize.Value != "")
                {
                    IdAttributeSize = HfAttributeSize.Value;
                }


                // The price is parsed as a whole number, so a value such as "12.5" throws
                // FormatException. The value is only ever used as an upper bound.
                if (HfProductPrice.Value != "")
                {
                    ProductPrice = Convert.ToInt32(HfProductPrice.Value);
                }


                // Selected values "0" to "4" mean: "0" keeps Product_BL's own order, "1"/"2" sort
                // by name ascending/descending, and "3"/"4" sort by price ascending/descending.
                string sort = DDl_OrderList.SelectedValue;

                // For any other selected value, no case matches. ListProductShop then stays the
                // empty list created above, so both repeaters bind nothing and the count reads 0.
                switch (sort)
                {
                    case "0":
                        ListProductShop = Product_BL.GetProductsList(CategoryId, 2, -1).ToList();
                        break;
                    case "1":
                        ListProductShop = Product_BL.GetProductsList(CategoryId, 2, -1).OrderBy(p => p.ProductName).ToList();
                        break;
                    case "2":
                        ListProductShop = Product_BL.GetProductsList(CategoryId, 2, -1).OrderByDescending(p => p.ProductName).ToList(); ;
                        break;
                    case "3":
                        ListProductShop = Product_BL.GetProductsList(CategoryId, 2, -1).OrderBy(p => p.Price).ToList();
                        break;
                    case "4":
                        ListProductShop = Product_BL.GetProductsList(CategoryId, 2, -1).OrderByDescending(p => p.Price).ToList();
                        break;
                }

                // This branch runs when a brand, color or price filter is set. The Where keeps a
                // product when any one condition holds. For example, with BrandId 3 and
                // ProductPrice 50, a brand-3 product priced 80 passes through the brand test, and
                // a brand-5 product priced 40 passes through the price test. A product priced 0
                // never passes through price, because Price > 0 is required.
                if (ProductID != 0 || BrandId != 0 || IdAttributeColor != "" || ProductPrice != 0)
                { 
                        var att = Belvanor.ProductAttributeValues.Where(k => k.ColorSquaresRgb == IdAttributeColor).ToList();
                        // The color test looks only at the first value of the first attribute. A
                        // product with no attributes or no values yields false from
                        // FirstOrDefault. Distinct on the anonymous type compares every projected
                        // property, so entries with identical projected fields are shown once.
                        Repeater_ProductsShop.DataSource = ListProductShop.Where(p => p.ProductUID == ProductID || p.BrandID == BrandId || p.C_ProductAttributeList.Select(k => k.C_ProductAttributeValueList.Select(r => r.ColorSquaresRgb == IdAttributeColor).FirstOrDefault()).FirstOrDefault() || (p.Price > 0 && p.Price <= ProductPrice)).ToList().Select(p => new
                        {
                            productname = p.ProductName,
                            price = p.Price,
                            OldPrice = p.OldPrice,
                            Discount = p.DiscountPercentage,
                            MarkAsNew = p.MarkAsNew,
                            Productid = p.ProductUID,
                            ProductDescription = p.ShortDescription,
                            Picture = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault(),
                            SKU = p.Sku,
                        }).Distinct();
                   

                    // The label count comes from running the filter and projection again and
                    // counting the distinct rows. This projection has no SKU, so rows that differ
                    // only by SKU count as one.
                    int countProduct = ListProductShop.Where(p => p.ProductUID == ProductID || p.BrandID == BrandId || p.C_ProductAttributeList.Select(k => k.C_ProductAttributeValueList.Select(r => r.ColorSquaresRgb == IdAttributeColor).FirstOrDefault()).FirstOrDefault() || (p.Price > 0 && p.Price <= ProductPrice)).ToList().Select(p => new
                    {
                        productname = p.ProductName,
                        price = p.Price,
                        OldPrice = p.OldPrice,
                        Discount = p.DiscountPercentage,
                        MarkAsNew = p.MarkAsNew,
                        Productid = p.ProductUID,
                        ProductDescription = p.ShortDescription,
                        Picture = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault()
                    }).Distinct().Count();

                    LblProductCount.Text = Convert.ToString(countProduct);
                    // The side repeater gets the same filtered rows. Each DataSource is a deferred
                    // query over the materialized list, so it is only evaluated when DataBind
                    // enumerates it.
                    Repeater_ProductShopSide.DataSource = ListProductShop.Where(p => p.ProductUID == ProductID || p.BrandID == BrandId || p.C_ProductAttributeList.Select(k => k.C_ProductAttributeValueList.Select(r => r.ColorSquaresRgb == IdAttributeColor).FirstOrDefault()).FirstOrDefault() || (p.Price > 0 && p.Price <= ProductPrice)).ToList().Select(p => new
                    {
                        productname = p.ProductName,
                        price = p.Price,
                        OldPrice = p.OldPrice,
                        Discount = p.DiscountPercentage,
                        MarkAsNew = p.MarkAsNew,
                        Productid = p.ProductUID,
                        ProductDescription = p.ShortDescription,
                        Picture = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault(),
                        SKU = p.Sku
                    }).Distinct();
                    // Binding enumerates the deferred projections. This is where each product's
                    // first picture is chosen, by the lowest PhotoOrderBy value.
                    Repeater_ProductsShop.DataBind();
                    Repeater_ProductShopSide.DataBind();
                }
                else if (IdAttributeSize != "")
                {
                    var att_Size = Belvanor.ProductAttributeValues.Where(k => k.Name == IdAttributeSize).ToList();
                    Repeater_ProductsShop.DataSource = ListProductShop.Where(p => p.ProductUID == ProductID || p.BrandID == BrandId || p.C_ProductAttributeList.Select(k => k.C_ProductAttributeValueList.Select(r => r.ColorSquaresRgb == IdAttributeColor).FirstOrDefault()).FirstOrDefault() || (p.Price > 0 && p.Price <= ProductPrice)).ToList().Select(p => new
                    {
                        productname = p.ProductName,
                        price = p.Price,
                        OldPrice = p.OldPrice,
                        Discount = p.DiscountPercentage,
                        MarkAsNew = p.MarkAsNew,
                        Productid = p.ProductUID,
                        ProductDescription = p.ShortDescription,
                        Picture = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault(),
                        SKU = p.Sku
                    }).Distinct();

                    int countProduct = ListProductShop.Where(p => p.ProductUID == ProductID || p.BrandID == BrandId || p.C_ProductAttributeList.Select(k => k.C_ProductAttributeValueList.Select(r => r.ColorSquaresRgb == IdAttributeColor).FirstOrDefault()).FirstOrDefault() || (p.Price > 0 && p.Price <= ProductPrice)).ToList().Select(p => new
                    {
                        productname = p.ProductName,
                        price = p.Price,
                        OldPrice = p.OldPrice,
                        Discount = p.DiscountPercentage,
                        MarkAsNew = p.MarkAsNew,
                        Productid = p.ProductUID,
                        ProductDescription = p.ShortDescription,
                        Picture = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault(),
                        SKU = p.Sku
                    }).Distinct().Count();
                    LblProductCount.Text = Convert.ToString(countProduct);
                    Repeater_ProductShopSide.DataSource = ListProductShop.Where(p => p.ProductUID == ProductID || p.BrandID == BrandId || p.C_ProductAttributeList.Select(k => k.C_ProductAttributeValueList.Select(r => r.ColorSquaresRgb == IdAttributeColor).FirstOrDefault()).FirstOrDefault() || (p.Price > 0 && p.Price <= ProductPrice)).ToList().Select(p => new
                    {
                        productname = p.ProductName,
                        price = p.Price,
                        OldPrice = p.OldPrice,
                        Discount = p.DiscountPercentage,
                        MarkAsNew = p.MarkAsNew,
                        Productid = p.ProductUID,
                        ProductDescription = p.ShortDescription,
                        Picture = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault(),
                        SKU = p.Sku
                    }).Distinct();
                    Repeater_ProductsShop.DataBind();
                    Repeater_ProductShopSide.DataBind();
                }
                else
                {
                    
                        // With no filter set, every fetched product is shown in the sorted order.
                        // Distinct still merges rows whose projected fields are all identical.
                        Repeater_ProductsShop.DataSource = ListProductShop.Select(p => new
                        {
                            productname = p.ProductName,
                            price = p.Price,
                            OldPrice = p.OldPrice,
                            Discount = p.DiscountPercentage,
                            MarkAsNew = p.MarkAsNew,
                            Productid = p.ProductUID,
                            ProductDescription = p.ShortDescription,
                            Picture = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault(),
                            SKU = p.Sku
                        }).Distinct();

                        // The count uses the same projection as the repeaters, so the label
                        // matches the number of distinct rows bound.
                        int countProduct = ListProductShop.Select(p => new
                        {
                            productname = p.ProductName,
                            price = p.Price,
                            OldPrice = p.OldPrice,
                            Discount = p.DiscountPercentage,
                            MarkAsNew = p.MarkAsNew,
                            Productid = p.ProductUID,
                            ProductDescription = p.ShortDescription,
                            Picture = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault(),
                            SKU = p.Sku
                        }).Distinct().Count();

                        LblProductCount.Text = Convert.ToString(countProduct);
                        Repeater_ProductShopSide.DataSource = ListProductShop.Select(p => new
                        {
                            productname = p.ProductName,
                            price = p.Price,
                            OldPrice = p.OldPrice,
                            Discount = p.DiscountPercentage,
                            MarkAsNew = p.MarkAsNew,
                            Productid = p.ProductUID,
                            ProductDescription = p.ShortDescription,
                            Picture = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault(),
                            SKU = p.Sku
                        }).Distinct();

                        Repeater_ProductsShop.DataBind();
                        Repeater_ProductShopSide.DataBind();
                    


                }


            }
        }

        /// <summary>
        /// Rebuilds the listing from whatever filters the hidden fields currently hold.
        /// </summary>
        protected void Btn_Search_Click(object sender, EventArgs e)
        {
            FillProductShop();
        }
        /// <summary>
        /// Same rebuild as the search button, fired when the search text box raises its change
        /// event.
        /// </summary>
        protected void Txt_Search_TextChanged1(object sender, EventArgs e)
        {
            FillProductShop();
        }

        /// <summary>
        /// Fills the category menu with top-level categories, meaning a ParentCategoryId of 0, that
        /// are published and not deleted. They are reached through product-category mappings and
        /// ordered by the mapping's DisplayOrder.
        /// </summary>
        protected void FillProductCategory()
        {
            using (var Belvanor = new BGEntities())
            {

                // After ToList the projection runs in memory, so UI_Controller.GetLanguage() and
                // the language lookup run per row in .NET, not in SQL. A category with no
                // CategoryLanguages row for that language makes FirstOrDefault return null, and
                // reading CategoryName then throws NullReferenceException. A category mapped to
                // several products appears once per mapping until Distinct merges the identical
                // name/ID pairs.
                Rptr_ProductCategory.DataSource = Belvanor.Product_Category_Mapping.OrderBy(c => c.DisplayOrder).Where(c => c.Category.Published == true && c.Category.Deleted == false).Where(x => x.Category.ParentCategoryId == 0).ToList().Select(x => new
                {
                    CategoryName = x.Category.CategoryLanguages.Where(s => s.Language.ShortName == UI_Controller.GetLanguage()).FirstOrDefault().CategoryName,
                    CategoryId = x.Category.Id,
                }).Distinct();
                Rptr_ProductCategory.DataBind();


            }
        }
        /// <summary>
        /// Selecting a category also clears the price cap, so an earlier price choice does not
        /// narrow the new category. Brand, color and size stay as they were.
        /// </summary>
        protected void Rptr_ProductCategory_ItemCommand(object source, RepeaterCommandEventArgs e)
        {

            if (e.CommandName == "Find")
            {
                int CategoryId = Convert.ToInt32(e.CommandArgument);
                HfCategoryID.Value = Convert.ToString(CategoryId);
                HfProductPrice.Value = "";

                using (var Belvanor = new BGEntities())
                {
                    // A command argument of 0 stores "0" but skips the rebind, so the grid keeps
                    // its previous contents.
                    if (CategoryId != 0)
                    {
                        FillProductShop();
                    }
                }
            }
        }
        protected void DDl_OrderList_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Only the values the sort switch handles trigger a rebind.
            if (DDl_OrderList.SelectedValue == "0" || DDl_OrderList.SelectedValue == "1" || DDl_OrderList.SelectedValue == "2" || DDl_OrderList.SelectedValue == "3" || DDl_OrderList.SelectedValue == "4")
            {
                FillProductShop();
            }
        }
        /// <summary>
        /// Returns attribute values for one control type, but only when both arguments are equal;
        /// otherwise it returns null. It is public and takes plain ints, so markup can call it once
        /// per attribute kind.
        /// </summary>
        public System.Collections.IEnumerable GetAttributeValues(int Type, int AttributeControlTypeId)
        {
            using (BGEntities db = new BGEntities())
            {

                if (AttributeControlTypeId == Type)
                {
                    // For control type 5, only RGB, name and mapping ID are projected. Rows are
                    // grouped by Name after loading, and the first row of each name is kept, so
                    // each name appears once, sorted by Name.
                    if (AttributeControlTypeId == 5)
                    {

                        var query = db.ProductAttributeValues.Where(c => c.Product_ProductAttribute_Mapping.AttributeControlTypeId == AttributeControlTypeId).Select(c => new { c.ColorSquaresRgb, c.Name, c.ProductAttributeMappingId })
                            .OrderBy(c => c.Name).ToList().GroupBy(d => new { d.Name })
                      .Select(g => g.FirstOrDefault());

                        return query.OrderBy(c => c.Name).ToList();

                    }
                    else
                    {

                        // For other control types, whole ProductAttributeValue entities are
                        // returned. Grouping by Name in memory keeps one row per name, even when
                        // the same value is attached to many products.
                        var query = db.ProductAttributeValues.Where(c => c.Product_ProductAttribute_Mapping.AttributeControlTypeId == AttributeControlTypeId).OrderBy(c => c.DisplayOrder).Distinct()
                    .ToList().GroupBy(d => new { d.Name }).Select(g => g.FirstOrDefault()).ToList();

                        return query;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Counts every product, regardless of filters, into the label. HfLoadMore is set from that
        /// count: 8 products give "false", and 9 or more give "true".
        /// </summary>
        protected void CountProduct()
        {
            using (var Belvanor = new BGEntities())
            {
                int countProduct = Belvanor.Products.Select(p => p).Count();
                LblProductCount.Text = Convert.ToString(countProduct);
                if (countProduct >= 9)
                {
                    HfLoadMore.Value = "true";
                }
                else
                {
                    HfLoadMore.Value = "false";

                }
            }

        }
        /// <summary>
        /// Clears all five filter fields and rebinds. The sort dropdown and the load-more counter
        /// are left unchanged.
        /// </summary>
        protected void Btn_GetAllProduct_Click(object sender, EventArgs e)
        {
            HfCategoryID.Value = "";
            HfAttributeColor.Value = "";
            HfBrandID.Value = "";
            HfProductPrice.Value = "";
            HfAttributeSize.Value = "";
            FillProductShop();
        }
        /// <summary>
        /// Reads the upper price from text holding two values separated by two spaces. For "10
        /// 500", IndexOf returns 2, Substring(3) gives " 500", and Substring(1) leaves "500". With
        /// no double space, IndexOf returns -1, so the field receives the whole text minus its
        /// first character.
        /// </summary>
        protected void TxtAmount_TextChanged1(object sender, EventArgs e)
        {
            var str = TxtAmount.Text.Substring(TxtAmount.Text.IndexOf("  ") + 1);
            HfProductPrice.Value = str.Substring(1);
            FillProductShop();
        }
        /// <summary>
        /// The counter lives in ViewState, so it persists across postbacks on this page only.
        /// Successive clicks give 4, 8, 12, and each value is mirrored into HfLoadMore_Btn.
        /// </summary>
        protected void Btn_LoadMore_Click(object sender, EventArgs e)
        {
            int count = 0;
            if (ViewState["ButtonLoadMore"] != null)
            {
                count = (int)ViewState["ButtonLoadMore"];
            }

            count += 4;

            ViewState["ButtonLoadMore"] = count;
            HfLoadMore_Btn.Value = Convert.ToString(count);
            FillProductShop();

        }
        /// <summary>
        /// Same parsing as the amount text box, so the button and the text change apply the same
        /// price cap.
        /// </summary>
        protected void BtnPriceFilter_Click(object sender, EventArgs e)
        {
            var str = TxtAmount.Text.Substring(TxtAmount.Text.IndexOf("  ") + 1);
            HfProductPrice.Value = str.Substring(1);
            FillProductShop();
        }

        /// <summary>
        /// A brand selection adds to the existing filters rather than replacing them. Brand 0
        /// stores "0" but does not rebind.
        /// </summary>
        protected void Repeater_Brand_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Find")
            {
                int BrandID = Convert.ToInt32(e.CommandArgument);
                HfBrandID.Value = Convert.ToString(BrandID);
                using (var Belvanor = new BGEntities())
                {
                    if (BrandID != 0)
                    {
                        FillProductShop();
                    }
                }
            }
        }

        /// <summary>
        /// Clearing color is needed because FillProductShop reaches its size branch only when
        /// brand, color and price are all unset. If a brand or price is still set, the first branch
        /// wins.
        /// </summary>
        protected void RepeaterAttributeValues_Size_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Filter")
            {
                string Id = Convert.ToString(e.CommandArgument);
                HfAttributeSize.Value = Id;
                HfAttributeColor.Value = "";

                using (var Belvanor = new BGEntities())
                {
                    if (Id != "")
                    {
                        FillProductShop();
                    }
                }
            }

        }

        /// <summary>
        /// Clearing size keeps the two attribute filters exclusive, so the color selection alone
        /// drives the first branch.
        /// </summary>
        protected void Repeater_ColorAttribute_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Filter")
            {
                string Id = Convert.ToString(e.CommandArgument);
                HfAttributeColor.Value = Id;
                HfAttributeSize.Value = "";
                using (var Belvanor = new BGEntities())
                {
                    if (Id != "")
                    {
                        FillProductShop();
                    }
                }
            }

        }

        /// <summary>
        /// Guests have their current absolute URL saved in Session["ReturnUrl"] and are redirected
        /// to registration. For a signed-in customer, Customer_BL.AddToShopingCart is called with
        /// the user's ID, the product ID and a quantity of 1. A return value of -1 means failure
        /// and only shows an error alert; any other value redirects to the wishlist page.
        /// </summary>
        protected void Repeater_ProductsShop_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Wishlist")
            {
                int ProductId = Convert.ToInt32(e.CommandArgument);

                if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    int AddProductToCart;

                    AddProductToCart = Customer_BL.AddToShopingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, 0, ProductId, 1, "");

                    if (AddProductToCart != -1)
                    {

                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Product add to your wishlist');", true);
                        Response.Redirect("/Language/En/Customers/Wishlist");
                    }
                    else
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Oops , an error when add Product to your wishlist');", true);
                }
                else
                {
                    Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                    Response.Redirect("/Language/En/Customers/CustomerRegister");
                }

            }
        }
    }
}
