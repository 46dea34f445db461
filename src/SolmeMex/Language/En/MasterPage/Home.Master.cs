/*
 * Code-behind for the English home master page. On the first request it loads the "Home" page's
 * SEO data into the head, binds the top-header and packaging-picture repeaters, and shows the cart
 * count and cart contents. The shopper is the logged-in profile from
 * BelvaNorFrontContext.UserFrontProfile if there is one, and otherwise the guest id in the
 * "LoginAsGuest" cookie. The search button redirects to a category page. The cart repeater's
 * delete command removes a row and reloads the URL so the first-request path runs again. Each
 * method opens and disposes its own BGEntities context, and every list is materialised with ToList
 * before the context closes.
 */
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace SolmeMex.Language.En
{
    public partial class HomeMasterPage : System.Web.UI.MasterPage
    {

        private BGEntities DbContext = new BGEntities();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the presence of this cookie matters here; its GuestID value is read later by
            // the cart methods.
            HttpCookie Cookie_GuestID = Request.Cookies["LoginAsGuest"];



            // Postbacks from search or delete skip all binding here and go to their event
            // handlers, which finish by redirecting.
            if (!IsPostBack)
            {
                Getdata();
                GetNumShopCart();
                FillPackagePicture();
                FillTopHeader();

                // A logged-in profile or any guest cookie counts as signed in. Because
                // FillProductDetailCart is only called inside this branch, its
                // redirect-to-register branch is not reached from Page_Load.
                if (BelvaNorFrontContext.UserFrontProfile != null || Cookie_GuestID != null)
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
        }

        /// <summary>
        /// Sets the title, keywords and description from the matching WPM_Pages row, then appends
        /// canonical, Open Graph and Twitter tags to the head. A matching row must exist, because
        /// FirstOrDefault returns null otherwise and the property reads below would throw.
        /// </summary>
        private void Getdata()
        {
            if (!Page.IsPostBack)
            {
                using (BGEntities DbContext = new BGEntities())
                {
                    // Filters on the language id and page name, and uses the first matching row if
                    // several exist.
                    var page = DbContext.WPM_Pages.Where(w => w.LangID == 2 && w.Wpm_PageName == "Home").FirstOrDefault();

                    Page.Title = page.Wpm_PageTitle;
                    Page.MetaKeywords = page.Wpm_MetaKeywords;
                    Page.MetaDescription = page.Wpm_MetaDescription;


                    //SEO Optimization

                    HtmlHead head = Page.Header;

                    // The canonical link and og:url both use the full request URL, query string
                    // included.
                    HtmlLink canonicalTag = new HtmlLink();
                    canonicalTag.Attributes.Add("rel", "canonical");
                    canonicalTag.Href = Page.Request.Url.AbsoluteUri;
                    head.Controls.Add(canonicalTag);

                    HtmlMeta metadescription = new HtmlMeta();
                    metadescription.Attributes.Add("name", "description");
                    metadescription.Content = page.Wpm_MetaDescription;
                    head.Controls.Add(metadescription);

                    HtmlMeta metakeywords = new HtmlMeta();
                    metakeywords.Attributes.Add("name", "keywords");
                    metakeywords.Content = page.Wpm_MetaKeywords;
                    head.Controls.Add(metakeywords);

                    // These tags read Page.Title, so they depend on the assignment from the page
                    // row having run above.
                    HtmlMeta MetaTitle = new HtmlMeta();
                    MetaTitle.Attributes.Add("property", "og:title");
                    MetaTitle.Content = Page.Title;
                    head.Controls.Add(MetaTitle);

                    HtmlMeta MetaImageURL = new HtmlMeta();
                    MetaImageURL.Attributes.Add("property", "og:image");
                    MetaImageURL.Content = "https://www.shop.example/app_themes/asset/img/logo.png";
                    head.Controls.Add(MetaImageURL);

                    HtmlMeta MetaURL = new HtmlMeta();
                    MetaURL.Attributes.Add("property", "og:url");
                    MetaURL.Content = Page.Request.Url.AbsoluteUri;
                    head.Controls.Add(MetaURL);

                    HtmlMeta MetaDescription = new HtmlMeta();
                    MetaDescription.Attributes.Add("property", "og:description");
                    MetaDescription.Content = Page.MetaDescription;
                    head.Controls.Add(MetaDescription);

                    HtmlMeta MetaType = new HtmlMeta();
                    MetaType.Attributes.Add("property", "og:type");
                    MetaType.Content = "article";
                    head.Controls.Add(MetaType);

                    HtmlMeta twittertitle = new HtmlMeta();
                    twittertitle.Attributes.Add("name", "twitter:title");
                    twittertitle.Content = Page.Title;
                    head.Controls.Add(twittertitle);

                    HtmlMeta twitterdescription = new HtmlMeta();
                    twitterdescription.Attributes.Add("name", "twitter:description");
                    twitterdescription.Content = Page.Title;
                    head.Controls.Add(twitterdescription);

                    //SEO Ends
                }
            }
        }

        /// <summary>
        /// Binds every WPM_Pages row named "TopHeader" with no language filter. ToList runs the
        /// query before the context is disposed.
        /// </summary>
        protected void FillTopHeader()
        {
            using (BGEntities DbContext = new BGEntities())
            {
                var topHeader = DbContext.WPM_Pages.Where(x => x.Wpm_PageName == "TopHeader").ToList();


                Repeater_TopHeader.DataSource = topHeader;
                Repeater_TopHeader.DataBind();
            }
        }
        /// <summary>
        /// Selects pictures of the packaging type that are flagged to show on the home page.
        /// </summary>
        protected void FillPackagePicture()
        {
            using (BGEntities DbContext = new BGEntities())
            {
                var image = DbContext.ProductPictures.Where(x => x.PhotoTypeID == (int)Utility.ProductPicType.Packaging & x.ShowInHome==true).ToList();


                Repeater_PackagePic.DataSource = image;
                Repeater_PackagePic.DataBind();
            }
        }
        /// <summary>
        /// Finds the first product whose name contains the typed text, then the first category
        /// mapped to it, and redirects to that category. Empty text matches every name, so the
        /// first product found is used. If nothing matches, both FirstOrDefault calls yield default
        /// values and the redirect uses that default id.
        /// </summary>
        protected void Btn_Search_Click(object sender, EventArgs e)
        {
            using (BGEntities DbContext = new BGEntities())
            {
                string search_key = Txt_Search.Text;

                var Product_id = DbContext.ProductLanguages.Where(p => p.ProductName.Contains(search_key)).Select(p => p.ProductID).FirstOrDefault();
                var CategoryId = DbContext.Product_Category_Mapping.Where(c => c.ProductId == Product_id).Select(c => c.CategoryId).FirstOrDefault();

                //We dont need to fetch product so redirect to the category page
                Response.Redirect("/Language/En/ShopProducts/Shop/" + CategoryId);
            }

        }

        /// <summary>
        /// Counts cart rows, not item quantities. For example, two products with quantity 3 each
        /// show "2". Only a count above zero hides Lbl_Reset and sets Lbl_CartNum; otherwise both
        /// labels keep their markup state.
        /// </summary>
        protected void GetNumShopCart()
        {
            using (BGEntities DbContext = new BGEntities())
            {
                HttpCookie Cookie_GuestID = Request.Cookies["LoginAsGuest"];

                if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    var cartCount = DbContext.ShoppingCartItems.Where(x => x.CustomerId == BelvaNorFrontContext.UserFrontProfile.UserEntity.Id && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart).Select(x => x.ProductId).Count();
                    if (cartCount > 0)
                    {
                        Lbl_Reset.Visible = false;
                        Lbl_CartNum.Text = Convert.ToString(cartCount);
                    }
                }
                else if (Cookie_GuestID != null)
                {
                    // Convert.ToInt32 returns 0 when the GuestID subkey is missing and throws
                    // FormatException for non-numeric text.
                    int guest_id = Convert.ToInt32(Cookie_GuestID["GuestID"]);
                    var cartCount = DbContext.ShoppingCartItems.Where(x => x.CustomerId == guest_id && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart).Select(x => x.ProductId).Count();
                    if (cartCount > 0)
                    {
                        Lbl_Reset.Visible = false;
                        Lbl_CartNum.Text = Convert.ToString(cartCount);
                    }

                }
            }
        }
        /// <summary>
        /// Binds the shopper's cart rows to Repeater_Product_Details, choosing the shopper with the
        /// same priority as GetNumShopCart: profile first, then guest cookie.
        /// </summary>
        protected void FillProductDetailCart()
        {
            HttpCookie Cookie_GuestID = Request.Cookies["LoginAsGuest"];
            if (BelvaNorFrontContext.UserFrontProfile != null)
            {
                using (BGEntities DbContext = new BGEntities())
                {
                    var productDet_incart = (from x in DbContext.ShoppingCartItems
                                             where x.CustomerId == BelvaNorFrontContext.UserFrontProfile.UserEntity.Id && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart
                                             select new
                                             {
                                                 // Name takes the first ProductLanguages entry with
                                                 // no language filter. MainImage is the first picture
                                                 // whose name contains "1A_1", or null if there is
                                                 // none.
                                                 x.ProductId,
                                                 Name = x.Product.ProductLanguages.Select(n => n.ProductName).FirstOrDefault(),
                                                 x.Product,
                                                 x.Product.StockQuantity,
                                                 MainImage = x.Product.ProductPictures.Where(s => s.PhotoName.Contains("1A_1")).Select(s => s.PhotoName).FirstOrDefault(),
                                                 x.Quantity,
                                                 x.Product.Price
                                             }).ToList();

                    Repeater_Product_Details.DataSource = productDet_incart;
                    Repeater_Product_Details.DataBind();
                }
            }
            else if (Cookie_GuestID != null)
            {
                // Same projection as the profile branch, keyed on the guest id from the cookie.
                int guest_id = Convert.ToInt32(Cookie_GuestID["GuestID"]);
                using (BGEntities DbContext = new BGEntities())
                {

                    var productDet_incart = (from x in DbContext.ShoppingCartItems
                                             where x.CustomerId == guest_id && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart
                                             select new
                                             {
                                                 x.ProductId,
                                                 Name = x.Product.ProductLanguages.Select(n => n.ProductName).FirstOrDefault(),
                                                 x.Product,
                                                 x.Product.StockQuantity,
                                                 MainImage = x.Product.ProductPictures.Where(s => s.PhotoName.Contains("1A_1")).Select(s => s.PhotoName).FirstOrDefault(),
                                                 x.Quantity,
                                                 x.Product.Price

                                             }).ToList();
                    Repeater_Product_Details.DataSource = productDet_incart;
                    Repeater_Product_Details.DataBind();

                }
            }
            else
            {
                // Stores the current URL in session before sending the visitor to registration.
                Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                Response.Redirect("/Language/En/Customers/CustomerRegister");
            }
        }

        /// <summary>
        /// Handles only the "delete" command. The command argument is the product id, and only the
        /// first matching cart row for this customer is removed.
        /// </summary>
        protected void Repeater_Product_Details_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "delete")
            {
                using (BGEntities DbContext = new BGEntities())
                {
                    Int32 ItemID = Convert.ToInt32(e.CommandArgument);

                    // Needs either a profile or the guest cookie. Without both, the cookie lookup
                    // returns null and indexing it throws.
                    int customerId = BelvaNorFrontContext.UserFrontProfile != null ? BelvaNorFrontContext.UserFrontProfile.UserEntity.Id : Convert.ToInt32(Request.Cookies["LoginAsGuest"]["GuestID"]);
                    var prod = DbContext.ShoppingCartItems.Where(x => x.ProductId == ItemID && x.CustomerId == customerId && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart).FirstOrDefault();
                    if (prod != null)
                        DbContext.ShoppingCartItems.Remove(prod);
                    // Runs even when no row was found, in which case there is nothing to save.
                    DbContext.SaveChanges();

                    //Refresh page after deleting an item

                    Page.Response.Redirect(Page.Request.Url.ToString(), true);

                }
            }
        }
    }
}
