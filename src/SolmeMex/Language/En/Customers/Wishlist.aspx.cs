using BGBeautyFrontContext = BelvaNor_Lib.Controllers.BelvaNorFrontContext;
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
                if (BGBeautyFrontContext.UserFrontProfile != null)
                {
                    var CartItems = (from x in db.ShoppingCartItems
                                     where x.CustomerId == BGBeautyFrontContext.UserFrontProfile.UserEntity.Id &&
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
                    Repeater_Items.DataSource = CartItems;
                    Repeater_Items.DataBind();
                }
                else
                {
                    if (cookie != null)
                    {
                        int guest_id = Convert.ToInt32(cookie["GuestID"].ToString());
                        if (guest_id != 0)
                        {
                            var CartItems = (from x in db.ShoppingCartItems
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
                            Repeater_Items.DataSource = CartItems;
                            Repeater_Items.DataBind();
                        }
                    }
                    else// Not Signed In
                    {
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
                    int UserId = 0;
                    if (BGBeautyFrontContext.UserFrontProfile != null)
                    {
                        UserId = BGBeautyFrontContext.UserFrontProfile.UserEntity.Id;
                    }
                    else if (cookie != null && cookie["GuestID"] != null)
                    {
                        UserId = Convert.ToInt32(cookie["GuestID"].ToString());
                    }
                    int ItemID = Convert.ToInt32(e.CommandArgument);
                    ShoppingCartItem obj = db.ShoppingCartItems.Where(x => x.ProductId == ItemID && x.CustomerId == UserId).FirstOrDefault();
                    if (obj != null)
                    {
                        db.ShoppingCartItems.Remove(obj);
                        db.SaveChanges();
                    }

                    fillList();
                }
            }
        }
    }
}
