/*
 * User control that lists products and handles the wishlist button. On a first load it fetches a
 * product list from Product_BL and projects each item to display fields plus its first photo name.
 * It then binds the result to Repeater_AllProduct. A "Wishlist" command adds the product for a
 * signed-in customer; an anonymous visitor is sent to registration, with the current URL kept in
 * session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.BL;
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Models;

namespace NorsaLor.UserControl
{
	public class AllProduct : System.Web.UI.UserControl
	{
		protected Repeater Repeater_AllProduct;

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				FillProductShop();
			}
		}

		protected void FillProductShop()
		{
			using (BGEntities context = new BGEntities())
			{
				List<C_ProductList> lstOfProducts = new List<C_ProductList>();
				var products = Product_BL.GetProductsList(37, 2, -1);
				lstOfProducts = products.ToList();
				// The photo is the PhotoName with the lowest PhotoOrderBy, or null if there are
				// none. Distinct compares anonymous objects by every property, so identical rows
				// collapse into one.
				Repeater_AllProduct.DataSource = lstOfProducts.Select(p => new { ProductName = p.ProductName, Price = p.Price, OldPrice = p.OldPrice, MarkAsNew = p.MarkAsNew, ProductUID = p.ProductUID, PhotosName = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault() }).ToList().Distinct();
				Repeater_AllProduct.DataBind();
			}
		}

		protected void Repeater_AllProduct_ItemCommand(object source, RepeaterCommandEventArgs e)
		{
			if (e.CommandName == "Wishlist")
			{
				// Convert.ToInt32 throws if the command argument is not a numeric string.
				int PUID = Convert.ToInt32(e.CommandArgument);
				if (BelvaNorFrontContext.UserFrontProfile != null)
				{
					// A return value of -1 is the failure signal; any other value counts as
					// success. Quantity 1 is added for the logged-in user's id.
					if (Customer_BL.AddToShopingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, 0, PUID, 1, "") != -1)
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
					// Keeps the current full URL in session under "ReturnUrl", then redirects to
					// the register page.
					Session["ReturnUrl"] = Request.Url.AbsoluteUri;
					Response.Redirect("/Language/En/Customers/CustomerRegister");
				}
			}
		}
	}
}
