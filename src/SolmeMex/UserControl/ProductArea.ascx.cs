/*
 * Drives the product section: three repeaters list products, and four buttons change what the main
 * product repeater shows. On the first request, Page_Load binds the main list with category 37's
 * products and then the new-product and best-seller lists. Later clicks rebind only the main list
 * through FillProductShop, whose arguments choose one of four filters. Each product row carries
 * the name, both prices, the new flag, the id and the name of its first picture.
 */
using BelvaNor_Lib.Models;
using System;
using System.Linq;
using System.Collections.Generic;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.BL;
using BelvaNor_Lib.Controllers;

namespace SolmeMex.UserControl
{
    public partial class ProductArea : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Copies the value posted under this hidden field's unique name, if any, into the
                // field.
                selected_tab.Value = Request.Form[selected_tab.UniqueID];
                // 9999999 is not the 99999999 sale marker and productNew is false, so this reaches
                // FillProductShop's last branch and lists every product.
                FillProductShop(false, 0, 9999999);
                ShowItemPrice();
                ShowBestSeller();

                FillNewProductShop();
                FillBestSellerProductShop();
            }
        }

        #region SomeMethod
        protected void FillNewProductShop()
        {
            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                List<C_ProductList> newproduct = new List<C_ProductList>();
                // Reads all language-2 products, not just category 37, then keeps only those
                // flagged MarkAsNew.
                newproduct = BelvaNor_Lib.BL.Product_BL.GetAllProductsList(LangId: 2).ToList();
                // Distinct compares the anonymous rows by value on all six properties, so only
                // rows identical in every field collapse. PhotoID is the name of the
                // lowest-PhotoOrderBy picture, or null when the product has none.
                Repeater_NewProduct.DataSource = newproduct.Where(x => x.MarkAsNew==true)
                    .Select(p => new
                    {
                        p.ProductName,
                        p.Price,
                        p.OldPrice ,
                        p.MarkAsNew,
                        p.ProductUID,
                        PhotoID = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault()
                    })
                .ToList()
                .Distinct();
                Repeater_NewProduct.DataBind();
            }
        }

        protected void FillBestSellerProductShop()
        {
            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                // Binds the V_BestSeller rows unfiltered, in the order the query returns them.
                var Bestsellers = db.V_BestSeller.Select(x => x).ToList();
                Repeater_BestSeller.DataSource = Bestsellers;

                Repeater_BestSeller.DataBind();
            }
        }

        /// <summary>
        /// Checks its arguments in order. If productNew is true and productOldPrice is 0, it shows
        /// new products. Otherwise a nonzero productbestseller shows that single product. Otherwise
        /// productNew true with productOldPrice 99999999 shows products with a nonzero OldPrice.
        /// Anything else shows all products.
        /// </summary>
        protected void FillProductShop(bool productNew, int productbestseller, int productOldPrice)
        {

            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                List<C_ProductList> products = new List<C_ProductList>();
                // The arguments are written to hidden fields and parsed straight back, so
                // afterwards they hold the values passed in; the fields carry the last filter into
                // the rendered page.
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
                // Every branch filters this one category-37 list, so no button can show products
                // outside it.
                products = BelvaNor_Lib.BL.Product_BL.GetProductsList(Category_UID: 37).ToList();
                if (productNew == true && productOldPrice==0)
                {
                    Repeater_AllProduct.DataSource = products.Where(p => p.MarkAsNew == productNew)
                      .Select(p => new
                      {
                          p.ProductName,
                          p.Price,
                          p.OldPrice ,
                          p.MarkAsNew,
                          p.ProductUID,
                          PhotoID = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault()

                      })
                      .ToList()
                      .Distinct();
                    Repeater_AllProduct.DataBind();
                }
                else
                {
                    // productbestseller is compared with ProductUID; an id missing from the
                    // category gives an empty list.
                    if (productbestseller != 0)
                    {
                        Repeater_AllProduct.DataSource = products.Where(p => p.ProductUID == productbestseller)
                          .Select(p => new
                          {
                              p.ProductName,
                              p.Price,
                              p.OldPrice ,
                              p.MarkAsNew,
                              p.ProductUID,
                              PhotoID = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault()

                          })
                           .ToList()
                           .Distinct();
                        Repeater_AllProduct.DataBind();
                    }
                    else
                    {
                        // Only Btn_ItemSales passes this exact pair. For example, Page_Load's
                        // 9999999 and Btn_AllProduct's 10000000 fail this check and fall through
                        // to the full list.
                        if(productOldPrice==99999999 && productNew == true)
                        {
                                Repeater_AllProduct.DataSource = products.Where(p => p.OldPrice!=0)
                              .Select(p => new
                              {
                                  p.ProductName,
                                  p.Price,
                                  p.OldPrice ,
                                  p.MarkAsNew,
                                  p.ProductUID,
                                  PhotoID = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault()

                              })
                              .ToList()
                              .Distinct();
                                Repeater_AllProduct.DataBind();
                        }
                        else
                        {
                            Repeater_AllProduct.DataSource = 
                                products
                              .Select(p => new
                              {
                                  p.ProductName,
                                  p.Price,
                                  p.OldPrice ,
                                  p.MarkAsNew,
                                  p.ProductUID,
                                  PhotoID = p.C_ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault()

                              })
                              .ToList()
                              .Distinct();
                            Repeater_AllProduct.DataBind();
                        }
                       
                    }


                }


              
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// productNew false, no best-seller id and 10000000 reach the last branch: the same full
        /// list as the first load.
        /// </summary>
        protected void Btn_AllProduct_Click(object sender, EventArgs e)
        {
            FillProductShop(false, 0, 10000000);
        }

        /// <summary>
        /// true with productOldPrice 0 matches the first branch and lists products marked as new.
        /// </summary>
        protected void Btn_NewProduct_Click(object sender, EventArgs e)
        {
            FillProductShop(true, 0, 0);
           
        }

        protected void Btn_BestSeller_Click(object sender, EventArgs e)
        {
            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                // Groups order lines by product and takes the id with the most lines, so it counts
                // lines, not quantities. With no order items, FirstOrDefault gives 0.
                int productuid = db.OrderItems.GroupBy(x => x.ProductId).Where(g => g.Count() > 0).OrderByDescending(g => g.Count()).Select(g => g.Key).FirstOrDefault();



                // A nonzero id shows just that product. With 0, productNew false and 1000000 (not
                // the sale marker), the call falls through to the full list.
                FillProductShop(false, productuid,1000000);

            }
        }
        /// <summary>
        /// productOldPrice is not 0 and the best-seller id is 0, so the first two branches are
        /// skipped and this lists products whose OldPrice is not 0.
        /// </summary>
        protected void Btn_ItemSales_Click(object sender, EventArgs e)
        {
            FillProductShop(true, 0,99999999);
        }

        #endregion

        #region For labelCountProduct
        protected void ShowItemPrice()
        {

            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                int result = db.Products.Where(x => x.OldPrice != 0).ToList().Count;
               

            }
        }
        protected void ShowBestSeller()
        {
            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                List<System.Linq.IGrouping<int, BelvaNor_Lib.EF.OrderItem>> result = db.OrderItems.GroupBy(x => x.ProductId).Where(g => g.Count() > 0).ToList();
                bool hasBestSeller = result.Count != 0;


            }
        }
        #endregion



        /// <summary>
        /// Acts only on the Wishlist command from main-list rows; any other command name is
        /// ignored.
        /// </summary>
        protected void Repeater_AllProduct_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
        {
            
            if (e.CommandName == "Wishlist")
            {

                // The command argument must parse as an integer product id; non-numeric text makes
                // Convert.ToInt32 throw.
                int productId = Convert.ToInt32(e.CommandArgument);
                
               
                // A null front profile means no customer is signed in.
                if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    // A result of -1 is treated as failure and only shows an alert; any other
                    // value counts as success and redirects to the wishlist page.
                    int shopingCartId = Customer_BL.AddToShopingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, 0, productId,1,"");
                    if (shopingCartId != -1)
                    {
                       
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Product add to your wishlist');", true);
                        Response.Redirect("/Language/En/Customers/Wishlist");
                    }
                    else
                    {
                        
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Oops , an error when add Product to your wishlist');", true);
                    }
                }
                else
                {
                    // The current absolute URL is saved in session before the redirect to
                    // registration, so it is kept for returning the visitor here.
                    Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                    Response.Redirect("/Language/En/Customers/CustomerRegister");
                }
                
            }
        }

    }
}
