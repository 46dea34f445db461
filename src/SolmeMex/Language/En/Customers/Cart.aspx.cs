/*
 * Shows the current shopper's cart and lets them change quantities or delete lines, for either a
 * logged-in customer or a guest found through the LoginAsGuest cookie. The first request binds the
 * item repeater and fills the subtotal, discount and total labels through fillList. The update
 * button writes the edited quantities back and then calls fillList again. The delete command
 * removes one row and then reloads the page. Each database change is limited to cart rows whose
 * CustomerId matches the resolved shopper.
 */
using BelvaNor_Lib.BL;
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.DiscountsOrOffers;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Models;
using BelvaNor_Lib.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Language.En.Customers
{
    public partial class Cart : System.Web.UI.Page
    {
        /// <summary>
        /// Binding only on the first request keeps the quantities the user typed in the repeater's
        /// text boxes, so that BtnUpdateCart_Click1 can read them on postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack == false)
            {
                fillList();
            }
        }
        void fillList()
        {
            HttpCookie LoginAsGuestCookies = Request.Cookies["LoginAsGuest"];
            // A guest_id of 0 means there is no guest cookie.
            int guest_id = 0;
            if (LoginAsGuestCookies != null)
            {
                guest_id = Convert.ToInt32(LoginAsGuestCookies["GuestID"].ToString());

            }
            bool is_guest;
            using (BGEntities DB = new BGEntities())
            {
                // When guest_id is 0 the query is skipped; otherwise the IsGuest flag of the
                // matching customer row decides whether the guest branch runs.
                is_guest = guest_id == 0 ? false : DB.Customers.Where(c => c.Id == guest_id).Select(c => c.IsGuest).FirstOrDefault().Value;


            }
            using (BGEntities DB = new BGEntities())
            {
                // A logged-in profile takes precedence over the guest cookie.
                if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    Marketing_BL.AddToCart_Track(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id);

                    List<C_Customer_ShoppingCartItem> ShoppingCartItems = ShoppingCart_BL.GetShoppingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, (int)Utility.ShoppingCartTypes.ShoppingCart, 2);
                    Repeater_Items.DataSource = ShoppingCartItems;
                    Repeater_Items.DataBind();

                    DiscountAtOrderModel DiscountAtOrderModel = new DiscountAtOrder(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, new List<string>()).CalculateDiscount();
                    // When the discount calculation returns a model, all three labels come from
                    // it; otherwise the totals are worked out from the cart items.
                    if (DiscountAtOrderModel != null)
                    {
                        LblSubTotal.Text = DiscountAtOrderModel.priceBeforeDiscount.ToString();
                        LblDiscount.Text = DiscountAtOrderModel.discountValue.ToString();
                        LblTotal.Text = DiscountAtOrderModel.priceAfterDiscount.ToString();
                    }
                    else
                    {
                        double offer_cost = 0;
                        double regular_cost = 0;

                        foreach (var productInCart in ShoppingCartItems)
                        {
                            // For a buy-N-get-N-free line, one unit is treated as free: quantity 3
                            // at price 10 adds 30 - 10 = 20.
                            if (productInCart.BuyNGetNFree == true)
                            {
                                offer_cost += Convert.ToDouble(productInCart.Quantity * productInCart.Price - productInCart.Price);

                            }
                            else
                            {
                                // A regular line at quantity 2 and price 5 adds 10, so together
                                // with the line above the subtotal is 30.
                                regular_cost += Convert.ToDouble(productInCart.Quantity * productInCart.Price);
                            }
                        }

                        // Subtotal and total are the same here, and LblDiscount is left as it was.
                        LblSubTotal.Text = Convert.ToString(offer_cost + regular_cost);

                        LblTotal.Text = Convert.ToString(offer_cost + regular_cost);
                    }
                }
                else if (is_guest)
                {
                    Marketing_BL.AddToCart_Track(guest_id);

                    List<C_Customer_ShoppingCartItem> ShoppingCartItems = ShoppingCart_BL.GetShoppingCart(guest_id, (int)Utility.ShoppingCartTypes.ShoppingCart, 2);
                    Repeater_Items.DataSource = ShoppingCartItems;
                    Repeater_Items.DataBind();

                    DiscountAtOrderModel DiscountAtOrderModel = new DiscountAtOrder(guest_id, new List<string>()).CalculateDiscount();

                    List<int> productID = new List<int>();
                    // Passes only the first cart item's product id, or 0 when the cart is empty,
                    // to RunDiscount by reference.
                    productID.Add(ShoppingCartItems.Select(r => r.ProductId).FirstOrDefault());
                    new DiscountBuyNGetNfree(guest_id, new List<string>()).RunDiscount(ref productID, 1);


                    if (DiscountAtOrderModel != null)
                    {
                        LblSubTotal.Text = DiscountAtOrderModel.priceBeforeDiscount.ToString();
                        LblDiscount.Text = DiscountAtOrderModel.discountValue.ToString();
                        LblTotal.Text = DiscountAtOrderModel.priceAfterDiscount.ToString();
                    }
                    else
                    {
                        // Unlike the logged-in fallback, this sums quantity times price with no
                        // free unit.
                        LblSubTotal.Text = Convert.ToString(ShoppingCartItems.Sum(x => x.Quantity * x.Price));// No Discount
                        LblTotal.Text = Convert.ToString(ShoppingCartItems.Sum(x => x.Quantity * x.Price));// No Discount
                    }



                }

                else
                {
                    // With no profile and no guest, the current URL is stored in the session under
                    // ReturnUrl before the shopper is sent to the login page.
                    Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                    Response.Redirect("/Language/En/Customers/CustomerLogin");
                }
            }
        }

        protected void BtnUpdateCart_Click1(object sender, EventArgs e)
        {
            // When the guest cookie or its GuestID value is missing, Convert.ToInt32 of null gives
            // 0.
            int UserId = BelvaNorFrontContext.UserFrontProfile != null ? BelvaNorFrontContext.UserFrontProfile.UserEntity.Id : Convert.ToInt32(Request.Cookies["LoginAsGuest"]?["GuestID"]);
            foreach (RepeaterItem item in Repeater_Items.Items)
            {
                HiddenField HF_CartID = item.FindControl("HF_CartID") as HiddenField;
                TextBox Txt_Qty = item.FindControl("Txt_Qty") as TextBox;

                int CartID = Convert.ToInt32(HF_CartID.Value);
                // Non-numeric text in the quantity box throws a FormatException and stops the
                // update.
                int Qty = Convert.ToInt32(Txt_Qty.Text);
                using (BGEntities DB = new BGEntities())
                {
                    ShoppingCartItem CartItem = DB.ShoppingCartItems.Where(x => x.Id == CartID && x.CustomerId == UserId).FirstOrDefault();
                    // The CustomerId filter means only the shopper's own rows are changed, and a
                    // quantity of zero or less leaves the row unchanged.
                    if (CartItem != null && Qty > 0)
                        CartItem.Quantity = Qty;
                    DB.SaveChanges();
                }
            }
            // Rebinds the repeater so the labels reflect the saved quantities.
            fillList();

        }

        protected void Repeater_Items_ItemCommand1(object source, RepeaterCommandEventArgs e)
        {

            if (e.CommandName == "delete")
            {
                using (BGEntities DB = new BGEntities())
                {
                    // UserId stays 0 when there is neither a profile nor a guest cookie.
                    int UserId = 0;
                    HttpCookie LoginAsGuestCookies = Request.Cookies["LoginAsGuest"];
                    if (BelvaNorFrontContext.UserFrontProfile != null)
                    {
                        UserId = BelvaNorFrontContext.UserFrontProfile.UserEntity.Id;
                    }
                    else if (LoginAsGuestCookies != null)
                    {
                        UserId = Convert.ToInt32(LoginAsGuestCookies["GuestID"].ToString());

                    }
                    int ItemID = Convert.ToInt32(e.CommandArgument);
                    ShoppingCartItem ShoppingCartItemEntity = DB.ShoppingCartItems.Where(x => x.Id == ItemID && x.CustomerId == UserId).FirstOrDefault();
                    if (ShoppingCartItemEntity != null)
                        DB.ShoppingCartItems.Remove(ShoppingCartItemEntity);
                    DB.SaveChanges();
                    fillList();
                    // Redirecting to the same URL with endResponse true ends this request, so the
                    // browser loads the page again as a fresh GET and Page_Load rebinds the cart.
                    Page.Response.Redirect(Page.Request.Url.ToString(), true);

                }
            }
        }
    }
}
