/*
 * Code-behind for an ASP.NET Web Forms page that signs customers in, either with a username and
 * password or as a guest. On the first request, Page_Load puts the signed-in user's Id in HF_ID,
 * or a fresh GUID in HF_SecurityStamp when nobody is signed in; both hidden fields come back on
 * postback for the click handlers to read. The two password handlers call
 * UserFrontProfileManager.Login, store the result in the shared
 * BelvaNorFrontContext.UserFrontProfile, check the role, the Active flag and ChangePassNextLogin,
 * write a username cookie and redirect. Btn_Login_Click1 and LoginGuest_Click also add the product
 * held in the session keys Session_ProductId, ProductQuantityCart and AttributeProductCart to the
 * cart. LoginGuest_Click creates a guest Customer row and its role mapping when the request has no
 * LoginAsGuest cookie.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Entity;
using BelvaNor_Lib.Security;
using Newtonsoft.Json;
using System.Web.SessionState;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.BL;
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.Utilities;
using static BelvaNor_Lib.Customers.Customer;

namespace NorsaLor.Language.En.Customers
{
    public partial class CustomerLogin : System.Web.UI.Page
    {
        /// <summary>
        /// Runs only on the first GET; on postbacks the hidden fields keep whatever the browser
        /// sends back.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    HF_ID.Value = Convert.ToString(BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile.UserEntity.Id);
                }
                else
                {
                    // This GUID later becomes the guest's PasswordSalt in LoginGuest_Click, so it
                    // is set only when no profile exists.
                    HF_SecurityStamp.Value = Guid.NewGuid().ToString();
                }

            }
        }

        /// <summary>
        /// Binds the repeater to the customer's published cart items for one store and cart type,
        /// with the first photo and first language name of each product (null when there are none);
        /// Convert.ToInt32 makes a null UserId 0 and throws on non-numeric text.
        /// </summary>
        private void FillCurrentShoppingCart(Repeater repeater, string UserId, int storeId, int cartTypeId)
        {
            int user_id = Convert.ToInt32(UserId);
            using (var context = new BGEntities())
            {
                // ToList runs the query before the context is disposed, so DataBind works on an
                // in-memory list.
                repeater.DataSource = context.ShoppingCartItems
                        .Where(x => x.CustomerId == user_id && x.StoreId == storeId && x.ShoppingCartTypeId == cartTypeId && x.Product.Published == true)
                        .Select(c => new
                        {
                            productPhotoUrl = c.Product.ProductPictures.Select(s => s.PhotoName).FirstOrDefault(),
                            productName = c.Product.ProductLanguages.Select(p => p.ProductName).FirstOrDefault(),
                            quantity = c.Quantity,
                            attributeJson = c.AttributesJSON
                        }).ToList();
                repeater.DataBind();
            }
        }

        protected void Btn_Save_Click1(object sender, EventArgs e)
        {
            // HF_ID is only filled by Page_Load for a visitor who already had a profile, so an
            // anonymous visitor is sent home instead of being signed in here.
            if (HF_ID.Value != "")
            {
                Login();
                // Login clears the profile on every rejection, so a profile still present here
                // means success, such as a user whose ChangePassNextLogin is true and whom Login
                // did not redirect. If Login returned null, any earlier profile stays and also
                // passes.
                if (BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile != null)
                    Response.Redirect("MyAccount");
            }
            else
            {
                Response.Redirect("/");
            }
        }

        private void Login()
        {
            BelvaNor_Lib.Security.UserFrontProfile UserProfile = BelvaNor_Lib.Security.UserFrontProfileManager.Login(TxtUserName.Text.ToLower().Trim(), TxtPassword.Text.Trim());

            if (UserProfile != null)
            {
                if (UserProfile.IsAuthenticated && UserProfile.IsAuthorized)
                {
                    // The profile is stored before the checks, and each rejecting branch below
                    // sets it back to null so a rejected user is not left signed in.
                    BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile = UserProfile;
                    // Only the Customer role and role id 4 may continue.
                    if (UserProfile.UserEntity.CustomerRole_Id != (int)CustomerRoleEnum.Customer && UserProfile.UserEntity.CustomerRole_Id != 4)
                    {
                        BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile = null;
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('you are not Authorized');", true);
                        return;
                    }

                    if (UserProfile.UserEntity.Active == true)
                    {
                        // When ChangePassNextLogin is true, no cookie is written and no redirect
                        // happens here, although the profile stays set.
                        if (BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile.UserEntity.ChangePassNextLogin == false)
                        {
                            createCookie(UserProfile.UserEntity.Username);
                            // Response.Redirect(string) ends the response, so nothing after this
                            // line runs on success.
                            Response.Redirect("MyAccount");
                        }
                    }
                    else
                    {
                        BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile = null;
                        // Keeps the trimmed username, clears the password and moves focus back to
                        // the username box.
                        this.TxtUserName.Text = this.TxtUserName.Text.Trim();
                        this.TxtPassword.Text = "";
                        this.TxtUserName.Focus();
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('your account not active');", true);
                        return;
                    }
                }
                else
                {
                    // Credentials that neither authenticate nor authorize end here. A null result
                    // from Login skips every branch and shows no message.
                    BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile = null;
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('you are not Authorized, please check username and password');", true);
                }
            }
        }




        public void createCookie(string struser)
        {
            // Holds only the username. Setting Expires makes the cookie persistent: 10 days with
            // the remember box checked, otherwise 2.
            HttpCookie LoginFront_EEC = new HttpCookie("LoginFront_EEC");
            LoginFront_EEC["Username"] = struser;
            if (Ch_remember.Checked)
                LoginFront_EEC.Expires = DateTime.Now.AddDays(10);
            else
                LoginFront_EEC.Expires = DateTime.Now.AddDays(2);
            Response.Cookies.Add(LoginFront_EEC);
        }

        /// <summary>
        /// Repeats the checks in Login, but without needing HF_ID, and after success it moves a
        /// product the visitor chose before signing in into the cart.
        /// </summary>
        protected void Btn_Login_Click1(object sender, EventArgs e)
        {
            BelvaNor_Lib.Security.UserFrontProfile UserProfile = BelvaNor_Lib.Security.UserFrontProfileManager.Login(TxtUserName.Text.ToLower().Trim(), TxtPassword.Text.Trim());

            if (UserProfile != null)
            {
                if (UserProfile.IsAuthenticated && UserProfile.IsAuthorized)
                {
                    BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile = UserProfile;
                    if (UserProfile.UserEntity.CustomerRole_Id != (int)CustomerRoleEnum.Customer && UserProfile.UserEntity.CustomerRole_Id != 4)
                    {
                        BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile = null;
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('you are not Authorized');", true);
                        return;
                    }

                    if (UserProfile.UserEntity.Active == true)
                    {
                        if (BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile.UserEntity.ChangePassNextLogin == false)
                        {
                            createCookie(UserProfile.UserEntity.Username);
                            // ReturnUrl is read only as a flag; its value is never used as a
                            // redirect target.
                            if (Session["ReturnUrl"] != null)
                            {
                                // Convert.ToInt32 turns a missing session value into 0, so absent
                                // keys pass product id 0 and quantity 0. A result of -1 counts as
                                // not added and leads to MyAccount instead of the cart.
                                int cartItemId = BelvaNor_Lib.BL.Customer_BL.AddToShopingCart(BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, (int)Utility.ShoppingCartTypes.ShoppingCart, Convert.ToInt32(Session["Session_ProductId"]?.ToString()), Convert.ToInt32(Session["ProductQuantityCart"]?.ToString()), Session["AttributeProductCart"]?.ToString());
                                if (cartItemId != -1)
                                {
                                    Response.Redirect("/Language/En/Customers/Cart");
                                }
                                else
                                {
                                    Response.Redirect("MyAccount");
                                }
                            }
                            else
                            {
                                Response.Redirect("MyAccount");
                            }
                        }
                    }
                    else
                    {
                        BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile = null;
                        this.TxtUserName.Text = this.TxtUserName.Text.Trim();
                        this.TxtPassword.Text = "";
                        this.TxtUserName.Focus();
                        ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('your account not active');", true);
                        return;
                    }
                }
                else
                {
                    BelvaNor_Lib.Controllers.BelvaNorFrontContext.UserFrontProfile = null;
                    ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('you are not Authorized, please check username and password');", true);
                }
            }
        }

        #region StillLoginCookie
        public void createStillLoginCookie(string struser, string password)
        {
            HttpCookie LoginFront_EEC = new HttpCookie("LoginFront_EEC_StillLogin");
            LoginFront_EEC["Username"] = struser;
            LoginFront_EEC["Password"] = password;
            // Expires five years ahead. HttpOnly keeps client script from reading it, and Secure
            // is set only when the current request came over HTTPS.
            LoginFront_EEC.Expires = DateTime.Now.AddYears(5);
            LoginFront_EEC.HttpOnly = true;
            LoginFront_EEC.Secure = Request.IsSecureConnection;
            Response.Cookies.Add(LoginFront_EEC);
        }
        #endregion

        protected void LoginGuest_Click(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {
                // Whether this cookie is present decides between creating a new guest and reusing
                // the GuestID it carries.
                HttpCookie cookie = Request.Cookies["LoginAsGuest"];

                Customer customer = new Customer();
                Customer_CustomerRole_Mapping Guest_role = new Customer_CustomerRole_Mapping();

                if (cookie == null)
                {
                    // Each of the 8 positions takes random.Next(62), an index from 0 to 61; index
                    // 0 gives 'A' and 61 gives '9'. The result becomes the local part of the
                    // guest's username.
                    const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
                    var stringChars = new char[8];
                    var random = new Random();

                    for (int i = 0; i < stringChars.Length; i++)
                    {
                        stringChars[i] = chars[random.Next(chars.Length)];
                    }

                    var finalString = new String(stringChars);

                    customer.CustomerGuid = Guid.NewGuid();
                    customer.CreatedOnUtc = DateTime.UtcNow;
                    customer.LastLoginDateUtc = DateTime.UtcNow;
                    customer.DateOfBirth = default(DateTime);
                    customer.LastActivityDateUtc = DateTime.UtcNow;
                    customer.Active = true;
                    customer.IsAdmin = false;
                    customer.IsGuest = true;
                    customer.Username = finalString + "@guest.example";
                    customer.ChangePassNextLogin = false;
                    // The hash is built from fixed inputs plus the posted HF_SecurityStamp, and
                    // the same stamp is stored as PasswordSalt.
                    customer.Password = UserProfileManager.EncryptPassword("Guest", "010", HF_SecurityStamp.Value);
                    customer.PasswordSalt = HF_SecurityStamp.Value;
                    customer.BrandID = 0;
                    db.Customers.Add(customer);
                    Guest_role.Customer_Id = customer.Id;
                    Guest_role.CustomerRole_Id = (int)CustomerRoleEnum.Customer;
                    db.Customer_CustomerRole_Mapping.Add(Guest_role);
                    // One SaveChanges writes both new rows. customer.Id is read for HF_ID and the
                    // cookie only after this call.
                    db.SaveChanges();
                    HF_ID.Value = Convert.ToString(customer.Id);
                    cookie = new HttpCookie("LoginAsGuest");
                    cookie["GuestID"] = Convert.ToString(customer.Id);
                    cookie["GuestKey"] = Convert.ToString(customer.CustomerGuid);
                    // GuestID and GuestKey let a later visit from this browser reuse the guest
                    // without creating another row, for five years.
                    cookie.Expires = DateTime.Now.AddYears(5);
                    Response.Cookies.Add(cookie);

                    createStillLoginCookie(customer.Username, null); // the password hash stays on the server
                }
                { // a new or a returning guest: the product it chose goes to its cart
                    // A missing session value converts to 0, which is the case that goes to the
                    // shop page.
                    int productId = Convert.ToInt32(Session["Session_ProductId"]);

                    if (productId != 0)
                    {
                        // The customer id comes from cookie["GuestID"]: either the cookie just
                        // built above or the one the browser sent.
                        int cartItemId = BelvaNor_Lib.BL.Customer_BL.AddToShopingCart(Convert.ToInt32(cookie["GuestID"]), (int)Utility.ShoppingCartTypes.ShoppingCart, Convert.ToInt32(Session["Session_ProductId"]?.ToString()), Convert.ToInt32(Session["ProductQuantityCart"]?.ToString()), Session["AttributeProductCart"]?.ToString());
                        if (cartItemId != -1)
                        {
                            Response.Redirect("/Language/En/Customers/Cart");
                        }
                        else
                        {
                            // Whether the item was added or AddToShopingCart returned -1, the
                            // guest lands on the cart page.
                            Response.Redirect("/Language/En/Customers/Cart");
                        }
                    }
                    else
                    {
                        // With no product waiting in the session, the guest is sent to the product
                        // listing.
                        Response.Redirect("/Language/En/ShopProducts/Shop");
                    }
                }
            }
        }
    }
}
