/*
 * Runs the master page for the English pages of a shop site. It shows top-header page entries, a
 * cart-count badge, a mini-cart list, a product search box and icons that change with login state.
 * On every request the visitor is resolved the same way: a logged-in front profile wins, otherwise
 * the "LoginAsGuest" cookie's GuestID is used as the customer id. Cart methods read
 * ShoppingCartItems rows of the shopping-cart type for that id. Each method opens its own
 * short-lived BGEntities context.
 */
using BelvaNor_Lib;
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Utilities;
using SolmeMex.UserControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace SolmeMex.Language.En
{
    public partial class InternalMasterPage : System.Web.UI.MasterPage
    {
        private BelvaNor_Lib.EF.BGEntities DbContext = new BelvaNor_Lib.EF.BGEntities();
        protected void Page_Load(object sender, EventArgs e)
        {
            var cookie = Request.Cookies["LoginAsGuest"];

            // Header rows and the cart badge are filled only on the first GET, while the mini-cart
            // is rebound on every request, postbacks included, whenever a profile or guest cookie
            // exists.
            if (!IsPostBack)
            {
                GetNumShopCart();
                FillTopHeader();
            }

            // A guest cookie counts as signed in for display, so guests also see the account icon,
            // login panel and their cart.
            if (BelvaNorFrontContext.UserFrontProfile != null || cookie != null)
            {
                FillProductDetailCart();
                LoginIcon.Visible = false;
                AccountIcon.Visible = true;
                Pnl_Login.Visible = true;
            }
            else
            {
                LoginIcon.Visible = true;
                AccountIcon.Visible = false;
                Pnl_Login.Visible = false;
            }
        }

        protected void FillTopHeader()
        {
            using (BGEntities db = new BGEntities())
            {
                // Loads every WPM_Pages row whose page name is "TopHeader" into the header
                // repeater; no match binds an empty list.
                List<WPM_Pages> PageTopHeader = db.WPM_Pages.Where(x => x.Wpm_PageName == "TopHeader").ToList();
                Repeater_TopHeader.DataSource = PageTopHeader;
                Repeater_TopHeader.DataBind();
            }
        }

        protected void Btn_Search_Click(object sender, EventArgs e)
        {
            using (var db = new BGEntities())
            {
                string search_key = Txt_Search.Text;
                // Takes the first product whose name contains the text, then the first category
                // mapped to it. If nothing matches, FirstOrDefault yields 0 for both, so the
                // redirect goes to /Shop/0. Empty text matches every name, since Contains("") is
                // true.
                int Product_id = db.ProductLanguages.Where(p => p.ProductName.Contains(search_key)).Select(p => p.ProductID).FirstOrDefault();
                int Cat_id = db.Product_Category_Mapping.Where(c => c.ProductId == Product_id).Select(c => c.CategoryId).FirstOrDefault();
                Response.Redirect("/Language/En/ShopProducts/Shop/" + Cat_id);
            }
        }

        /// <summary>
        /// Shows the number of cart rows for the current visitor, not the sum of their quantities:
        /// two products with quantities 3 and 1 show "2".
        /// </summary>
        protected void GetNumShopCart()
        {
            using (BGEntities db = new BGEntities())
            {
                var cookie = Request.Cookies["LoginAsGuest"];

                if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    int Num_Product = db.ShoppingCartItems.Where(x => x.CustomerId == BelvaNorFrontContext.UserFrontProfile.UserEntity.Id && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart).Select(x => x.ProductId).Count();
                    // When the count is zero, Lbl_Reset and Lbl_CartNum keep whatever the markup
                    // sets.
                    if (Num_Product > 0)
                    {
                        Lbl_Reset.Visible = false;
                        Lbl_CartNum.Text = Convert.ToString(Num_Product);
                    }
                }
                else if (cookie != null)
                {
                    // Convert.ToInt32 gives 0 for a missing GuestID value and throws
                    // FormatException for non-numeric text.
                    int guest_id = Convert.ToInt32(cookie.Values["GuestID"]);
                    int Num_Product = db.ShoppingCartItems.Where(x => x.CustomerId == guest_id && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart).Select(x => x.ProductId).Count();
                    if (Num_Product > 0)
                    {
                        Lbl_Reset.Visible = false;
                        Lbl_CartNum.Text = Convert.ToString(Num_Product);
                    }
                }

            }
        }

        /// <summary>
        /// Binds the visitor's cart rows to the mini-cart repeater. Each row holds the product, its
        /// first listed name and first picture, stock, quantity and price.
        /// </summary>
        protected void FillProductDetailCart()
        {
            var cookie = Request.Cookies["LoginAsGuest"];

            if (BelvaNorFrontContext.UserFrontProfile != null)
            {
                using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
                {
                    var Pdata = from x in db.ShoppingCartItems.Where(x => x.CustomerId == BelvaNorFrontContext.UserFrontProfile.UserEntity.Id && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart)
                                select new
                                {
                                    ProductId = x.ProductId,
                                    Product = x.Product,
                                    Name = x.Product.ProductLanguages.Select(n => n.ProductName).FirstOrDefault(),
                                    StockQuantity = x.Product.StockQuantity,
                                    MainImage = x.Product.ProductPictures.Select(s => s.PhotoName).FirstOrDefault(),
                                    Quantity = x.Quantity,
                                    Price = x.Product.Price
                                };
                    Repeater_Product_Details.DataSource = Pdata.ToList();
                    Repeater_Product_Details.DataBind();
                }
            }
            else if (cookie != null)
            {
                int guest_id = Convert.ToInt32(cookie.Values["GuestID"]);
                using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
                {
                    var Pdata = from x in db.ShoppingCartItems.Where(x => x.CustomerId == guest_id && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart)
                                select new
                                {
                                    ProductId = x.ProductId,
                                    Name = x.Product.ProductLanguages.Select(n => n.ProductName).FirstOrDefault(),
                                    Product = x.Product,
                                    StockQuantity = x.Product.StockQuantity,
                                    MainImage = x.Product.ProductPictures.Select(s => s.PhotoName).FirstOrDefault(),
                                    Quantity = x.Quantity,
                                    Price = x.Product.Price
                                };
                    Repeater_Product_Details.DataSource = Pdata.ToList();
                    Repeater_Product_Details.DataBind();
                }
            }
            else
            {
                // With neither a profile nor a guest cookie, the current URL is kept in session
                // under "ReturnUrl" and the visitor is sent to registration.
                Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                Response.Redirect("/Language/En/Customers/CustomerRegister");
            }
        }

        /// <summary>
        /// Handles the mini-cart "delete" command. CommandArgument carries a product id, not a cart
        /// row id, and is matched against ProductId for this customer.
        /// </summary>
        protected void Repeater_Product_Details_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "delete")
            {
                using (BGEntities db = new BGEntities())
                {
                    int ItemID = Convert.ToInt32(e.CommandArgument);
                    var cookie = Request.Cookies["LoginAsGuest"];
                    // Stays 0 when the visitor has neither a profile nor a guest cookie, so the
                    // lookup then searches customer id 0.
                    int customer_id = 0;
                    if (BelvaNorFrontContext.UserFrontProfile != null)
                        customer_id = BelvaNorFrontContext.UserFrontProfile.UserEntity.Id;
                    else if (cookie != null)
                        customer_id = Convert.ToInt32(cookie.Values["GuestID"]);
                    // Only the first matching row is removed, so a product listed twice needs two
                    // deletes.
                    ShoppingCartItem CartItem = db.ShoppingCartItems.Where(x => x.ProductId == ItemID && x.CustomerId == customer_id && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart).FirstOrDefault();
                    if (CartItem != null)
                    {
                        db.ShoppingCartItems.Remove(CartItem);
                        db.SaveChanges();
                    }
                    // Reloads the same URL and ends the response, so the next GET rereads the
                    // badge and the mini-cart from the database.
                    this.Page.Response.Redirect(this.Page.Request.Url.ToString(), true);
                }
            }
        }
    }
}
