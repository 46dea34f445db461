/*
 * Code-behind for a product-listing web page that fills three repeaters from the entity context: a
 * main listing, up to 12 products marked new, and the most-ordered product. Page_Load fills all
 * three on the first request only. Postbacks from the filter buttons all go through
 * FillProductShop, whose boolean/int/int argument combination picks which filter the main repeater
 * shows. The repeater's Wishlist command adds a product to the signed-in customer's cart or sends
 * anonymous visitors to registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.BL;
using BelvaNor_Lib.Common;
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.EF;
using System.Data;

namespace NorsaLor.Language.En.TestPage
{
    public partial class WebForm3 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!(IsPostBack))
            {
                // Reads the posted value by the control's UniqueID, the key ASP.NET uses for the
                // field in the form collection.
                this.selected_tab.Value = Request.Form[selected_tab.UniqueID];
                // With productNew false, id 0 and 9999999 (not 99999999), FillProductShop takes
                // its last branch and lists all published products.
                FillProductShop(false, 0, 9999999);
                ShowItemPrice();
                ShowBestSeller();
                FillNewProductShop();
                FillBestSellerProductShop();
            }
        }

        protected void FillNewProductShop()
        {
            using (var context = new BelvaNor_Lib.EF.BGEntities())
            {
                var model = new List<BelvaNor_Lib.EF.Product_Category_Mapping>();
                // Loads every published, non-deleted category mapping ordered by DisplayOrder; the
                // ToList means the filter and projection below run in memory.
                model = context.Product_Category_Mapping
                   .Where(p => p.Product.Published == true && p.Product.Deleted == false).OrderBy(p => p.DisplayOrder).ToList();

                Repeater_NewProduct.DataSource =
                    (from p in model
                     where p.Product.MarkAsNew == true
                     select new
                     {
                         // Takes the first language row's name and the PhotoName of the picture
                         // with the lowest PhotoURL; either is null when the product has none.
                         ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                         Price = p.Product.Price,
                         oldPrice = p.Product.OldPrice,
                         artNew = p.Product.MarkAsNew,
                         product_id = p.Product.Id,
                         Picture1 = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                     }).Take(12).ToList().Distinct();
                Repeater_NewProduct.DataBind();
            }
        }
        protected void FillBestSellerProductShop()
        {
            using (var context = new BelvaNor_Lib.EF.BGEntities())
            {
                var model = new List<BelvaNor_Lib.EF.Product_Category_Mapping>();
                model = context.Product_Category_Mapping
                   .Where(p => p.Product.Published == true && p.Product.Deleted == false).OrderBy(p => p.DisplayOrder).ToList();

                // Groups order items by ProductId and sorts groups by how many order lines each
                // has, so the first group is the product ordered most often.
                var bestseller =
                    from x in context.OrderItems
                    group x by x.ProductId into g
                    where g.Count() > 0
                    orderby g.Count() descending
                    select g;
                var getbestseller = bestseller.ToList();
                // Falls back to 0 when there are no order items; no product matches id 0 in the
                // filter below, so the repeater binds empty.
                var productbestseller = getbestseller.Count > 0 ? getbestseller[0].Select(c => c.ProductId).FirstOrDefault() : 0;

                Repeater_BestSeller.DataSource =
                    (from p in model
                     where p.Product.Id == productbestseller
                     select new
                     {
                         ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                         Price = p.Product.Price,
                         oldPrice = p.Product.OldPrice,
                         artNew = p.Product.MarkAsNew,
                         product_id = p.Product.Id,
                         Picture1 = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                     }).Take(12).ToList().Distinct();
                Repeater_BestSeller.DataBind();
            }
        }
        /// <summary>
        /// Builds the main listing from three arguments. productNew true with productOldPrice 0
        /// shows new products. A nonzero productbestseller shows that product. productNew true with
        /// productOldPrice 99999999 shows products with a nonzero OldPrice. Any other combination
        /// shows all products.
        /// </summary>
        protected void FillProductShop(bool productNew, int productbestseller, int productOldPrice)
        {
            using (var context = new BelvaNor_Lib.EF.BGEntities())
            {
                var model = new List<BelvaNor_Lib.EF.Product_Category_Mapping>();
                // Stores the chosen filter in hidden fields so the page carries it across
                // postbacks.
                HfNewProduct.Value = Convert.ToString(productNew);
                HfBestSeller.Value = Convert.ToString(productbestseller);
                HfOldPrice.Value = Convert.ToString(productOldPrice);
                // Convert.ToString on a bool yields "True" or "False", so this comparison with
                // "false" matches either value, and the flag is parsed back unchanged.
                if (HfNewProduct.Value != "false")
                {
                    productNew = Convert.ToBoolean(HfNewProduct.Value);
                }
                if (HfBestSeller.Value != "")
                {
                    productbestseller = Convert.ToInt32(HfBestSeller.Value);
                }
                if (HfOldPrice.Value != "")
                {
                    productOldPrice = Convert.ToInt32(HfOldPrice.Value);
                }
                model = context.Product_Category_Mapping
                   .Where(p => p.Product.Published == true && p.Product.Deleted == false).OrderBy(p => p.DisplayOrder).ToList();

                // Example: Btn_NewProduct passes (true, 0, 0), so only this branch runs, and it
                // returns before the others.
                if (productNew == true && productOldPrice == 0)
                {
                    Repeater_AllProduct.DataSource =
                  (from p in model
                   where p.Product.MarkAsNew == productNew
                   select new
                   {
                       ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                       Price = p.Product.Price,
                       oldPrice = p.Product.OldPrice,
                       artNew = p.Product.MarkAsNew,
                       product_id = p.Product.Id,
                       Picture1 = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                   }).Take(12).ToList().Distinct();

                    Repeater_AllProduct.DataBind();
                    return;
                }
                // Example: Btn_BestSeller passes the top product's id with 1000000, so the listing
                // shows that one product; when there are no orders the id is 0 and control falls
                // through to the full list.
                if (productbestseller != 0)
                {
                    Repeater_AllProduct.DataSource =
                          (from p in model
                           where p.Product.Id == productbestseller
                           select new
                           {
                               ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                               Price = p.Product.Price,
                               oldPrice = p.Product.OldPrice,
                               artNew = p.Product.MarkAsNew,
                               product_id = p.Product.Id,
                               Picture1 = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                           }).Take(12).ToList().Distinct();

                    Repeater_AllProduct.DataBind();
                }
                else
                {
                    // Only Btn_ItemSales passes exactly 99999999 with productNew true; the
                    // page-load value 9999999 does not reach this branch.
                    if (productOldPrice == 99999999)
                    {
                        if (productNew == true)
                        {
                            Repeater_AllProduct.DataSource =
                          (from p in model
                           where p.Product.OldPrice != 0
                           select new
                           {
                               ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                               Price = p.Product.Price,
                               oldPrice = p.Product.OldPrice,
                               artNew = p.Product.MarkAsNew,
                               product_id = p.Product.Id,
                               Picture1 = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                           }).Take(12).ToList().Distinct();

                            Repeater_AllProduct.DataBind();
                            return;
                        }

                    }
                    // Reached for the all-products cases, and for a 99999999 value sent with
                    // productNew false.
                    Repeater_AllProduct.DataSource =
                      (from p in model
                       select new
                       {
                           ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                           Price = p.Product.Price,
                           oldPrice = p.Product.OldPrice,
                           artNew = p.Product.MarkAsNew,
                           product_id = p.Product.Id,
                           Picture1 = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault()
                       }).Take(12).ToList().Distinct();

                    Repeater_AllProduct.DataBind();
                }
            }
        }


        protected void Btn_AllProduct_Click(object sender, EventArgs e)
        {
            // 10000000 matches no special value, so this shows the same full list as the first
            // page load.
            FillProductShop(false, 0, 10000000);
        }

        protected void Btn_NewProduct_Click(object sender, EventArgs e)
        {
            FillProductShop(true, 0, 0);
        }


        protected void Btn_BestSeller_Click(object sender, EventArgs e)
        {
            using (var context = new BelvaNor_Lib.EF.BGEntities())
            {
                // Same most-ordered query as FillBestSellerProductShop; the resolved id is passed
                // in as the best-seller filter.
                var bestseller =
                      from x in context.OrderItems
                      group x by x.ProductId into g
                      where g.Count() > 0
                      orderby g.Count() descending
                      select g;
                var getbestseller = bestseller.ToList();
                var productbestseller = getbestseller.Count > 0 ? getbestseller[0].Select(c => c.ProductId).FirstOrDefault() : 0;

                // When there are no orders the id is 0, so FillProductShop shows all products
                // instead.
                FillProductShop(false, productbestseller, 1000000);
            }
        }

        protected void Btn_ItemSales_Click(object sender, EventArgs e)
        {
            // The productNew true and 99999999 pair selects the listing of products with a nonzero
            // OldPrice.
            FillProductShop(true, 0, 99999999);
        }

        protected void ShowItemPrice()
        {
            using (var context = new BelvaNor_Lib.EF.BGEntities())
            {
                var loadproduct = context.Products.Where(x => x.OldPrice != 0).ToList().Count();
            }
        }
        protected void ShowBestSeller()
        {
            using (var context = new BelvaNor_Lib.EF.BGEntities())
            {
                var bestseller =
                 from x in context.OrderItems
                 group x by x.ProductId into g
                 where g.Count() > 0
                 select g;
                var getbestseller = bestseller.ToList().ToString();
            }
        }

        /// <summary>
        /// Handles commands from the main repeater's item buttons; any command name other than
        /// Wishlist is ignored.
        /// </summary>
        protected void Repeater_AllProduct_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Wishlist")
            {
                // CommandArgument must hold an integer product id, otherwise Convert.ToInt32
                // throws.
                int productId = Convert.ToInt32(e.CommandArgument);
                if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    // Adds one unit of the product for the signed-in user, passing 0 and an empty
                    // string for the other arguments; a return value of -1 is treated as failure.
                    int cartItemId = Customer_BL.AddToShopingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, 0, productId, 1, "");
                    if (cartItemId != -1)
                    {
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Product add to your wishlist');", true);
                        // Response.Redirect ends the current response and sends the browser to the
                        // wishlist page.
                        Response.Redirect("/Language/En/Customers/Wishlist");
                    }
                    else
                    {
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Oops , an error when add Product to your wishlist');", true);
                    }
                }
                else
                {
                    // Saves the current absolute URL in session before sending an anonymous
                    // visitor to registration.
                    Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                    Response.Redirect("/Language/En/Customers/CustomerRegister");
                }
            }
        }
    }
}
