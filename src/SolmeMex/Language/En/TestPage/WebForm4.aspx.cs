/*
 * Builds a product shop page that lists published, non-deleted products in three repeaters: a
 * filterable main list, a list of items flagged as new, and the single most-ordered product.
 * Page_Load binds all three only on the first request. On postbacks, each filter button calls
 * FillProductShop, which picks one of four filters from a flag, a product id and a price sentinel,
 * and rebinds only the main list. Each query opens its own BGEntities context and loads the
 * category mappings, ordered by DisplayOrder, into memory. It then projects each one into a name,
 * prices, new flag, id and photo name.
 */
using BelvaNor_Lib;
using BelvaNor_Lib.BL;
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.EF;
using System;
using System.Linq;
using System.Web.UI;

namespace NorsaLor.Language.En.TestPage
{
    public partial class WebForm4 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The values false, 0 and 9999999 fail every filter test in FillProductShop,
                // because 9999999 is not the 99999999 sale sentinel, so the main list starts with
                // the first twelve mappings unfiltered.
                FillProductShop(false, 0, 9999999);
                ShowItemPrice();
                ShowBestSeller();
                FillNewProductShop();
                FillBestSellerProductShop();
            }
        }
        protected void FillNewProductShop()
        {
            using (BGEntities bg = new BGEntities())
            {
                // Keeps only mappings whose product is published and not deleted. ToList loads
                // them, so the Where and projection below run in memory while the context is still
                // open.
                var categoryQuery = bg.Product_Category_Mapping.Where(p => p.Product.Published == true && p.Product.Deleted == false).OrderBy(p => p.DisplayOrder);
                var category = categoryQuery.ToList();

                // Each row takes the first language name and the photo name of the picture with
                // the lowest PhotoURL. Distinct runs after Take(12) and compares every projected
                // property, so a product mapped to several categories collapses to one row and
                // fewer than twelve can show.
                this.Repeater_NewProduct.DataSource = category.Where(p => p.Product.MarkAsNew == true).Select(p => new
                {
                    ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                    Price = p.Product.Price,
                    OldPrice = p.Product.OldPrice,
                    MarkAsNew = p.Product.MarkAsNew,
                    ProductId = p.Product.Id,
                    PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                }).Take(12).ToList().Distinct();
                this.Repeater_NewProduct.DataBind();
            }
        }
        protected void FillBestSellerProductShop()
        {
            using (BGEntities bg = new BGEntities())
            {
                var categoryQuery = bg.Product_Category_Mapping.Where(p => p.Product.Published == true && p.Product.Deleted == false).OrderBy(p => p.DisplayOrder);
                var category = categoryQuery.ToList();
                // Groups order item rows by ProductId and sorts the groups by row count, not by
                // any quantity. For example, three rows for product 5 and two for product 7 put 5
                // first. Groups with equal counts have no defined order.
                var bestSellerQuery = from x in bg.OrderItems
                             group x by x.ProductId into g
                             where g.Count() > 0
                             orderby g.Count() descending
                             select g;
                var bestSellers = bestSellerQuery.ToList();
                // With no order items the id is 0, and the filter below then matches only mappings
                // whose product Id is 0.
                int product_id = bestSellers.Count > 0 ? bestSellers[0].Select(o => o.ProductId).FirstOrDefault() : 0;

                this.Repeater_BestSeller.DataSource = category.Where(p => p.Product.Id == product_id).Select(p => new
                {
                    ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                    Price = p.Product.Price,
                    OldPrice = p.Product.OldPrice,
                    MarkAsNew = p.Product.MarkAsNew,
                    ProductId = p.Product.Id,
                    PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                }).Take(12).ToList().Distinct();
                this.Repeater_BestSeller.DataBind();
            }
        }
        /// <summary>
        /// Picks the main list's filter from a new-only flag, a product id for the best-seller
        /// view, and a sentinel in productOldPrice: 0 for new items, 99999999 for items on sale.
        /// The values are written to hidden fields, so the current filter is carried in the page.
        /// </summary>
        protected void FillProductShop(bool productNew, int productbestseller, int productOldPrice)
        {
            using (BGEntities bg = new BGEntities())
            {
                var categoryQuery = bg.Product_Category_Mapping.Where(p => p.Product.Published == true && p.Product.Deleted == false).OrderBy(p => p.DisplayOrder);
                var category = categoryQuery.ToList();
                this.HfNewProduct.Value = Convert.ToString(productNew);
                this.HfBestSeller.Value = Convert.ToString(productbestseller);
                this.HfOldPrice.Value = Convert.ToString(productOldPrice);
                // Convert.ToString(bool) yields "True" or "False", so this case-sensitive test
                // passes for both and the parse returns the value just written. The int fields
                // never hold an empty string here either.
                if (HfNewProduct.Value != "false")
                {
                    productNew = Convert.ToBoolean(this.HfNewProduct.Value);
                }
                if (this.HfBestSeller.Value != "")
                {
                    productbestseller = Convert.ToInt32(this.HfBestSeller.Value);
                }
                if (this.HfOldPrice.Value != "")
                {
                    productOldPrice = Convert.ToInt32(this.HfOldPrice.Value);
                }
                // This is the new-items view, which only Btn_NewProduct's (true, 0, 0) reaches.
                if(productNew == true && productOldPrice == 0)
                {
                    this.Repeater_AllProduct.DataSource = category.Where(p => p.Product.MarkAsNew == productNew).Select(p => new
                {
                    ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                    Price = p.Product.Price,
                    OldPrice = p.Product.OldPrice,
                    MarkAsNew = p.Product.MarkAsNew,
                    ProductId = p.Product.Id,
                    PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                }).Take(12).ToList().Distinct();
                    this.Repeater_AllProduct.DataBind();
                }
                else
                {
                    // A nonzero id shows only that product's mappings. An id of 0, from a store
                    // with no order items, drops through to the branches below.
                    if (productbestseller != 0)
                {
                        this.Repeater_AllProduct.DataSource = category.Where(p => p.Product.Id == productbestseller).Select(p => new
                    {
                        ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                        Price = p.Product.Price,
                        OldPrice = p.Product.OldPrice,
                        MarkAsNew = p.Product.MarkAsNew,
                        ProductId = p.Product.Id,
                        PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                    }).Take(12).ToList().Distinct();
                    this.Repeater_AllProduct.DataBind();
                }
                else
                {
                    // This is the sale view, which only Btn_ItemSales's (true, 0, 99999999)
                    // reaches; it lists products with a nonzero OldPrice.
                    if (productOldPrice == 99999999 && productNew == true)
                    {
                            this.Repeater_AllProduct.DataSource = category.Where(p => p.Product.OldPrice != 0).Select(p => new
                        {
                            ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                            Price = p.Product.Price,
                            OldPrice = p.Product.OldPrice,
                            MarkAsNew = p.Product.MarkAsNew,
                            ProductId = p.Product.Id,
                            PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                        }).Take(12).ToList().Distinct();
                        this.Repeater_AllProduct.DataBind();
                    }
                    else
                    {
                            // Every other combination ends here, listing the first twelve mappings
                            // unfiltered. That includes Page_Load's 9999999, Btn_AllProduct's
                            // 10000000, and the best-seller button's 1000000 when its id is 0.
                            this.Repeater_AllProduct.DataSource = category.Select(p => new
                        {
                            ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                            Price = p.Product.Price,
                            OldPrice = p.Product.OldPrice,
                            MarkAsNew = p.Product.MarkAsNew,
                            ProductId = p.Product.Id,
                            PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                        }).Take(12).ToList().Distinct();
                        this.Repeater_AllProduct.DataBind();
                    }
                }
            }
        }
        }
        protected void Btn_AllProduct_Click(object sender, EventArgs e)
        {
            FillProductShop(false, 0, 10000000);
        }
        protected void Btn_NewProduct_Click(object sender, EventArgs e)
        {
            FillProductShop(true,0,0);
        }
        protected void Btn_BestSeller_Click(object sender, EventArgs e)
        {
            // Finds the most-ordered product the same way as FillBestSellerProductShop and passes
            // its id. Because 1000000 matches no sentinel, an id of 0 ends in the unfiltered list.
            using (BGEntities bg = new BGEntities())
            {
                var bestSellerQuery = from x in bg.OrderItems
                             group x by x.ProductId into g
                             where g.Count() > 0
                             orderby g.Count() descending
                             select g;
                var bestSellers = bestSellerQuery.ToList();
                int product_id = bestSellers.Count > 0 ? bestSellers[0].Select(o => o.ProductId).FirstOrDefault() : 0;
                FillProductShop(false,product_id,1000000);
            }
        }
        protected void Btn_ItemSales_Click(object sender, EventArgs e)
        {
            FillProductShop(true,0,99999999);
        }
        /// <summary>
        /// Counts products whose OldPrice is nonzero and holds the result in a local variable.
        /// </summary>
        protected void ShowItemPrice()
        {
            using (BGEntities bg = new BGEntities())
            {
                var discountedQuery = from x in bg.Products where x.OldPrice != 0 select x;
                var discountedCount = discountedQuery.Count();
            }
        }
        protected void ShowBestSeller()
        {
            using (BGEntities bg = new BGEntities())
            {
                // Loads the order item groups keyed by ProductId into a local list, without
                // ordering them.
                var bestSellerQuery = from x in bg.OrderItems
                             group x by x.ProductId into g
                             where g.Count() > 0
                             select g;
                var bestSellers = bestSellerQuery.ToList();
            }
        }
        protected void Repeater_AllProduct_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
        {
            // The command argument is read as the product Id; Convert.ToInt32 throws on a
            // non-numeric value.
            if (e.CommandName == "Wishlist")
            {
                int Id = Convert.ToInt32(e.CommandArgument);
                if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    // Passes the signed-in user's Id, 0, the product Id, a count of 1 and an empty
                    // string. A return value of -1 is taken as failure.
                    if (Customer_BL.AddToShopingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id,0, Id, 1, "") != -1)
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Product add to your wishlist');", true);
                        Response.Redirect("/Language/En/Customers/Wishlist");
                    }
                    else
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Oops , an error when add Product to your wishlist');", true);
                    }
                }
                else
                {
                    // Stores this request's absolute URL under the ReturnUrl session key before
                    // sending the guest to registration.
                    Session["ReturnUrl"] = this.Request.Url.AbsoluteUri;
                    Response.Redirect("/Language/En/Customers/CustomerRegister");
                }
            }
        }
    }
}
