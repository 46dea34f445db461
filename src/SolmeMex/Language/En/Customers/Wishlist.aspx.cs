/*
 * Shows the current visitor's wishlist and lets them delete entries; the wishlist is stored as
 * shopping-cart rows whose ShoppingCartTypeId is 0. The visitor is identified by the signed-in
 * front profile, or else by the GuestID value in the LoginAsGuest cookie. If there is no profile
 * and no cookie, loading saves the page URL in session and redirects to the customer login page.
 * Page_Load binds the repeater only on the first request. The repeater's delete command removes
 * the row and then calls fillList again to rebind.
 */
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Language.En.Customers
{
    public partial class Wishlist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // On postbacks the list is not rebuilt before ItemCommand runs. The delete handler
            // does its own rebinding afterwards.
            if (!IsPostBack)
            {
                fillList();
            }
        }
        void fillList()
        {
            var cookie = Request.Cookies["LoginAsGuest"];
            using (BGEntities db = new BGEntities())
            {
                if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    // Name and MainImage take the first language row and the first picture without
                    // any ordering, so which one appears depends on the order the database
                    // returns. Either is null when the product has no such rows.
                    var WishlistItems = (from x in db.ShoppingCartItems
                                     where x.CustomerId == BelvaNorFrontContext.UserFrontProfile.UserEntity.Id &&
                                 x.ShoppingCartTypeId == 0
                                     select new
                                     {
                                         x.AttributesJSON,
                                         x.CreatedOnUtc,
                                         x.CustomerId,
                                         x.Id,
                                         x.Product,
                                         x.ProductId,
                                         x.UpdatedOnUtc,
                                         Name = x.Product.ProductLanguages.Select(n => n.ProductName).FirstOrDefault(),
                                         x.Product.Price,
                                         MainImage = x.Product.ProductPictures.Select(s => s.PhotoName).FirstOrDefault()
                                     }).ToList();
                    Repeater_Items.DataSource = WishlistItems;
                    Repeater_Items.DataBind();
                }
                else
                {
                    if (cookie != null)
                    {
                        int guest_id = Convert.ToInt32(cookie["GuestID"].ToString());
                        // A guest id of 0 binds nothing and does not redirect, so the repeater is
                        // left as it was.
                        if (guest_id != 0)
                        {
                            var WishlistItems = (from x in db.ShoppingCartItems
                                             where x.CustomerId == guest_id &&
                                         x.ShoppingCartTypeId == 0
                                             select new
                                             {
                                                 x.AttributesJSON,
                                                 x.CreatedOnUtc,
                                                 x.CustomerId,
                                                 x.Id,
                                                 x.Product,
                                                 x.ProductId,
                                                 x.UpdatedOnUtc,
                                                 Name = x.Product.ProductLanguages.Select(n => n.ProductName).FirstOrDefault(),
                                                 x.Product.Price,
                                                 MainImage = x.Product.ProductPictures.Select(s => s.PhotoName).FirstOrDefault()
                                             }).ToList();
                            Repeater_Items.DataSource = WishlistItems;
                            Repeater_Items.DataBind();
                        }
                    }
                    else// Not Signed In
                    {
                        // Response.Redirect(string) ends the response, so nothing after this line
                        // runs for the request.
                        Page.Session["ReturnUrl"] = Page.Request.Url.AbsoluteUri;
                        Page.Response.Redirect("/Language/En/Customers/CustomerLogin");
                    }
                }
            }
        }

        protected void Repeater_Items_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            var cookie = Request.Cookies["LoginAsGuest"];

            if (e.CommandName == "delete")
            {
                using (BGEntities db = new BGEntities())
                {
                    // UserId stays 0 when there is neither a profile nor a GuestID in the cookie.
                    // The lookup below then matches rows whose CustomerId is 0.
                    int UserId = 0;
                    if (BelvaNorFrontContext.UserFrontProfile != null)
                    {
                        UserId = BelvaNorFrontContext.UserFrontProfile.UserEntity.Id;
                    }
                    else if (cookie != null && cookie["GuestID"] != null)
                    {
                        UserId = Convert.ToInt32(cookie["GuestID"]);
                    }
                    // The command argument is compared with ProductId, not with the row Id. Cart
                    // type is not filtered, so the first row for this customer and product is
                    // removed, whatever its ShoppingCartTypeId.
                    int ItemID = Convert.ToInt32(e.CommandArgument);
                    ShoppingCartItem wishlistItem = db.ShoppingCartItems.Where(x => x.ProductId == ItemID && x.CustomerId == UserId).FirstOrDefault();
                    if (wishlistItem != null)
                    {
                        db.ShoppingCartItems.Remove(wishlistItem);
                        db.SaveChanges();
                    }

                    // The list is rebound here because Page_Load skips fillList on postbacks.
                    // Without this call the repeater would keep showing the deleted row.
                    fillList();
                }
            }
        }
    }
}
