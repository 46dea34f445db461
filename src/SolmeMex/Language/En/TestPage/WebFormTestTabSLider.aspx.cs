/*
 * Code-behind for a product shop page that fills three repeaters from Entity Framework queries.
 * The main repeater shows up to 12 products; the other two show up to 4 new products and the
 * top-selling product. Each query first loads every published, non-deleted category mapping in
 * DisplayOrder. It then filters that list in memory and projects each row to name, prices, new
 * flag, id and one photo. The four buttons call FillProductShop with different argument sets, and
 * those arguments decide which filter it applies. A "Wishlist" command on the main repeater adds
 * an item for a signed-in user, or sends a guest to registration.
 */
using BelvaNor_Lib.BL;
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NorsaLor.Language.En.TestPage
{
    public partial class WebFormTestTabSLider : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The repeaters are bound only on first load; on postback they keep their items and
            // the button handlers rebind the main one. The arguments (false, 0, 9999999) fall
            // through to the unfiltered branch of FillProductShop.
            if (!IsPostBack)
            {
                FillProductShop(false, 0, 9999999);
                ShowItemPrice();
                ShowBestSeller();
                FillNewProductShop();
                FillBestSellerProductShop();
            }
        }
        protected void FillNewProductShop()
        {
            using (BGEntities entity = new BGEntities())
            {
                var _product_category_mapping = new List<Product_Category_Mapping>();
                _product_category_mapping = entity.Product_Category_Mapping.Where(
                                                            p => p.Product.Published == true
                                                       && p.Product.Deleted == false).OrderBy(p => p.DisplayOrder).ToList();
                
                // ProductName comes from the first language row, and PhotoName from the picture
                // with the lowest PhotoURL. Distinct compares the anonymous rows by every property
                // and runs after Take(4). If one product appears in several categories, the four
                // rows can collapse to fewer cards.
                Repeater_NewProduct.DataSource = _product_category_mapping.Where(p => p.Product.MarkAsNew == true).Select(p => new { ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(), p.Product.Price, p.Product.OldPrice, p.Product.MarkAsNew, p.Product.Id, PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault() }).Take(4).ToList().Distinct();
                Repeater_NewProduct.DataBind();
            }
        }
        protected void FillBestSellerProductShop()
        {
            using (BGEntities entity = new BGEntities())
            {
                var _product_category_mapping = new List<Product_Category_Mapping>();
                _product_category_mapping = entity.Product_Category_Mapping.Where(
                                                         p => p.Product.Published == true
                                                    && p.Product.Deleted == false).OrderBy(p => p.DisplayOrder).ToList();
                // Groups order items by product and sorts the groups by number of lines. For
                // example, if product 5 has three lines and product 8 has one, product_id is 5.
                // With no orders the list is empty and product_id stays 0, so no mapping matches
                // and the repeater binds empty.
                var bestSellerProduct = entity.OrderItems.GroupBy(x => x.ProductId).Where(g => g.Count() > 0).OrderByDescending(g => g.Count()).ToList();
                int product_id = bestSellerProduct.Count > 0 ? bestSellerProduct[0].Select(c => c.ProductId).FirstOrDefault() : 0;
                Repeater_BestSeller.DataSource = _product_category_mapping.Where(p => p.Product.Id == product_id).Select(p => new { ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(), p.Product.Price, p.Product.OldPrice, p.Product.MarkAsNew, p.Product.Id, PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault() }).Take(4).ToList().Distinct();
                Repeater_BestSeller.DataBind();
            }
        }
        protected void FillProductShop(bool productNew, int productbestseller, int productOldPrice)
        {
            using (BGEntities entity = new BGEntities())
            {
                var _product_category_mapping = new List<Product_Category_Mapping>();
                // The arguments are written to hidden fields and then parsed back.
                // Convert.ToString and Convert.ToBoolean/ToInt32 round-trip these values, so each
                // local ends up equal to its argument.
                HfNewProduct.Value = Convert.ToString(productNew);
                HfBestSeller.Value = Convert.ToString(productbestseller);
                HfOldPrice.Value = Convert.ToString(productOldPrice);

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
                _product_category_mapping = entity.Product_Category_Mapping.Where(
                                                            p => p.Product.Published == true
                                                       && p.Product.Deleted == false).OrderBy(p => p.DisplayOrder).ToList();

                // Branches are tried in order. (true,0,0) from the New button shows MarkAsNew
                // products. (false,id,1000000) from Best Seller shows that one product when id is
                // not 0. (true,0,99999999) from Item Sales skips the first two branches and shows
                // products with a non-zero OldPrice. Anything else, including the All button and
                // the page's first load, shows every mapping.
                if (productNew == true && productOldPrice == 0)
                {

                    Repeater_AllProduct.DataSource = _product_category_mapping.Where(p => p.Product.MarkAsNew == productNew).Select(p => new { ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(), p.Product.Price, p.Product.OldPrice, p.Product.MarkAsNew, p.Product.Id, PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault() }).Take(12).ToList().Distinct();
                    Repeater_AllProduct.DataBind();

                }
                else if (productbestseller != 0)
                {

                    // If the best-selling product sits in several categories, Take(12) may hold
                    // several identical rows, and Distinct reduces them to one.
                    Repeater_AllProduct.DataSource = _product_category_mapping.Where(p => p.Product.Id == productbestseller).Select(p => new { ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(), p.Product.Price, p.Product.OldPrice, p.Product.MarkAsNew, p.Product.Id, PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault() }).Take(12).ToList().Distinct();
                    Repeater_AllProduct.DataBind();
                }
                else if (productOldPrice == 99999999 && productNew == true)
                {
                    Repeater_AllProduct.DataSource = _product_category_mapping.Where(p => p.Product.OldPrice != 0).Select(p => new { ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(), p.Product.Price, p.Product.OldPrice, p.Product.MarkAsNew, p.Product.Id, PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault() }).Take(12).ToList().Distinct();
                    Repeater_AllProduct.DataBind();
                }
                else
                {
                    Repeater_AllProduct.DataSource = _product_category_mapping.Select(p => new { ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(), p.Product.Price, p.Product.OldPrice, p.Product.MarkAsNew, p.Product.Id, PhotoName = p.Product.ProductPictures.OrderBy(w => w.PhotoURL).Select(s => s.PhotoName).FirstOrDefault() }).Take(12).ToList().Distinct();
                    Repeater_AllProduct.DataBind();
                }
            }
        }
        protected void Btn_AllProduct_Click(object sender, EventArgs e)
        {
            FillProductShop(false, 0, 10000000);
        }

        protected void Btn_NewProduct_Click(object sender, EventArgs e)
        {
            FillProductShop(true, 0, 0);
        }

        protected void Btn_BestSeller_Click(object sender, EventArgs e)
        {
            using (BGEntities entity = new BGEntities())
            {
                // Uses the same ranking as FillBestSellerProductShop. When there are no orders, 0
                // is passed, which sends FillProductShop to its unfiltered branch.
                var bestSellerProduct = entity.OrderItems.GroupBy(x => x.ProductId).Where(g => g.Count() > 0).OrderByDescending(g => g.Count()).ToList();
                int product_id = bestSellerProduct.Count > 0 ? bestSellerProduct[0].Select(c => c.ProductId).FirstOrDefault() : 0;

                FillProductShop(false, product_id, 1000000);
            }
        }

        protected void Btn_ItemSales_Click(object sender, EventArgs e)
        {
            // The sentinel 99999999 matches only the third branch of FillProductShop, and only
            // together with productNew true.
            FillProductShop(true, 0, 99999999);
        }
        protected void ShowItemPrice()
        {
            using (BGEntities entity = new BGEntities())
            {
                // Counts products whose OldPrice is non-zero by loading them into memory first.
                int itemProducts = entity.Products.Where(x => x.OldPrice != 0).ToList().Count;
            }
        }
        protected void ShowBestSeller()
        {
            using (BGEntities entity = new BGEntities())
            {
                // Is true when at least one order item exists, because every group holds at least
                // one item.
                bool hasBestSeller = entity.OrderItems.GroupBy(x => x.ProductId).Where(g => g.Count() > 0).ToList().Count != 0;
            }
        }
        protected void Repeater_AllProduct_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Wishlist")
            {
                // CommandArgument must hold an integer product id. Otherwise Convert.ToInt32
                // throws a FormatException.
                int productId = Convert.ToInt32(e.CommandArgument);
                int returnResult = -1;

                if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    // A return value of -1 is treated as failure; any other value counts as
                    // success.
                    returnResult = Customer_BL.AddToShopingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, 0, productId, 1, "");

                    if (returnResult != -1)
                    {
                        Page.ClientScript.RegisterStartupScript(GetType(), "script", "alert('Product add to your wishlist');", true);
                        Response.Redirect("/Language/En/Customers/Wishlist");
                    }
                    else
                    {
                        Page.ClientScript.RegisterStartupScript(GetType(), "script", "alert('Oops , an error when add Product to your wishlist');", true);
                    }
                }
                else
                {
                    // Saves the current absolute URL in session before redirecting, so the
                    // registration flow can send the guest back to this page.
                    Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                    Response.Redirect("/Language/En/Customers/CustomerRegister");
                }
            }
        }
    }
}
