/*
 * Registers a new storefront customer or edits the signed-in customer's profile, using a single
 * form. On first load, Page_Load picks the mode. If a profile is signed in, its id goes into HF_ID
 * and GetEntity fills the boxes; otherwise a fresh security stamp goes into HF_SecurityStamp. The
 * save button runs Save, which reads both hidden fields to choose between insert and update.
 * Btn_Save_Click1 then redirects, unless Save registered a duplicate-username alert.
 * LoginGuest_Click separately creates a guest customer and tracks it in session state.
 */
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Security;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using static BelvaNor_Lib.Customers.Customer;

namespace NorsaLor.Language.En.Customers
{
    public partial class CustomerRegister : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs only on the first request, so postbacks keep the typed values and the
                // hidden id and stamp set here.
                if (!IsPostBack)
                {
                    // A signed-in profile means edit mode; the password validator is hidden
                    // because the edit branch of Save never changes the password.
                    if (BelvaNorFrontContext.UserFrontProfile != null)//Update
                    {
                        HF_ID.Value = System.Convert.ToString(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id);
                        GetEntity(System.Convert.ToInt32(HF_ID.Value));
                        RequiredFieldValidator_Pass.Visible = false;
                    }
                    else //ADD
                    {
                        // The stamp must survive to the postback, where Save uses it both as input
                        // to EncryptPassword and as the stored PasswordSalt.
                        HF_SecurityStamp.Value = Guid.NewGuid().ToString();
                        RequiredFieldValidator_Pass.Visible = true;
                    }
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }


        /// <summary> مشاهده اطلاعات فردی</summary>
        private void GetEntity(int id)
        {
            try
            {
                using (var db = new BGEntities())
                {
                    // Matches only customers that hold the Customer role mapping; any other id
                    // sends the user home below.
                    var tbl = db.Customers.Where(c => c.Id == id && (c.Customer_CustomerRole_Mapping.Where(r => r.CustomerRole_Id == (int)CustomerRoleEnum.Customer).Any())).FirstOrDefault();
                    if (tbl != null)
                    {
                        TxtFirstName.Text = tbl.FirstName;
                        TxtLastName.Text = tbl.LastName;
                        TxtEmail.Text = tbl.Email;                       
                        TxtUname.Text = tbl.Username;
                        TxtPass.Text = tbl.Password;
                    }
                    else
                    {
                        Response.Redirect("/");
                        return;
                    }
                }

            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>پر کردن سبد خرید فعلی</summary>
        private void FillCurrentShoppingCart(Repeater repeater, string UserId, int storeId, int cartTypeId)
        {
            try
            {
                // Convert.ToInt32 returns 0 for a null string and throws FormatException for
                // non-numeric text.
                int user_id = System.Convert.ToInt32(UserId);
                using (var db = new BGEntities())
                {
                    // Keeps only this customer's items for the given store and cart type whose
                    // product is published, and projects each to its first picture name, first
                    // language name, quantity and attribute JSON.
                    repeater.DataSource = db.ShoppingCartItems.Where(x => x.CustomerId == user_id && x.StoreId == storeId && x.ShoppingCartTypeId == cartTypeId && x.Product.Published == true).Select(c => new
                    {
                        productPhotoUrl = c.Product.ProductPictures.Select(s => s.PhotoName).FirstOrDefault(),
                        productName = c.Product.ProductLanguages.Select(p => p.ProductName).FirstOrDefault(),
                        quantity = c.Quantity,
                        attributeJson = c.AttributesJSON

                    }).ToList();

                    repeater.DataBind();
                }

            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #region Event
        /// <summary>Login Up (ذخیره ثبت نام)</summary>
        protected void Btn_Save_Click1(object sender, EventArgs e)
        {
            try
            {
                Save();
                // Save registers the "script" key only when the username is taken; returning here
                // skips the redirect so the alert reaches the browser.
                if (ClientScript.IsStartupScriptRegistered(GetType(), "script"))
                    return;
                // After an add, Save has already written the new id into HF_ID, so both new and
                // edited accounts end up on MyAccount.
                if (HF_ID.Value != "")
                    Response.Redirect("MyAccount");
                else
                    Response.Redirect("/");
            }
            catch (Exception err)
            {
                throw err;
            }

        }

        /// <summary> ذخیره در دیتابیس(Login up)</summary>
        private void Save()
        {
            try
            {
                using (var db = new BGEntities())
                {
                    var userprofile = new Customer();
                    var customer_customer_role_mapping = new Customer_CustomerRole_Mapping();

                    // Example: on add currentId is 0, so the check below looks at every
                    // customer-role account with that username; when editing id 42, that account
                    // itself is skipped, so a user can keep their own name.
                    int currentId = HF_ID.Value == "" ? 0 : System.Convert.ToInt32(HF_ID.Value);
                    bool isUserExist = db.Customers.Where(c => c.Username == TxtUname.Text && c.Id != currentId && (c.Customer_CustomerRole_Mapping.Where(w => w.CustomerRole_Id == (int)CustomerRoleEnum.Customer).Any())).Any();
                    // Adds only when no other customer-role account has the username; the check
                    // compares the untrimmed text, while the stored value is trimmed.
                    if (HF_ID.Value == "" && isUserExist== false ) //  Add New user
                    {
                        userprofile.CustomerGuid = Guid.NewGuid();
                        userprofile.FirstName = TxtFirstName.Text.Trim();
                        userprofile.LastName = TxtLastName.Text.Trim();
                        userprofile.Email = TxtEmail.Text.Trim();                    
                        userprofile.Username = TxtUname.Text.Trim();
                        // The hash combines the username, the password and the stamp from
                        // Page_Load, and the same stamp is kept as PasswordSalt just below.
                        userprofile.Password = UserProfileManager.EncryptPassword(TxtUname.Text, TxtPass.Text, HF_SecurityStamp.Value);
                        userprofile.PasswordSalt = HF_SecurityStamp.Value;
                        userprofile.CreatedOnUtc = DateTime.UtcNow;
                        userprofile.LastLoginDateUtc = DateTime.UtcNow;
                        userprofile.DateOfBirth = DateTime.MinValue;
                        userprofile.LastActivityDateUtc = DateTime.UtcNow;
                        userprofile.Active = true;
                        userprofile.IsAdmin = false;
                        userprofile.IsGuest = false;
                        userprofile.ChangePassNextLogin = false;
                        userprofile.BrandID = 0;
                        db.Customers.Add(userprofile);

                        // The mapping gives the new account the Customer role that GetEntity and
                        // the duplicate check filter on.
                        customer_customer_role_mapping.Customer_Id = userprofile.Id;
                        customer_customer_role_mapping.CustomerRole_Id = (int)CustomerRoleEnum.Customer;
                        db.Customer_CustomerRole_Mapping.Add(customer_customer_role_mapping);
                        db.SaveChanges();

                        // Writing the new id moves HF_ID into its edit state, which
                        // Btn_Save_Click1 reads right afterwards to choose its redirect.
                        HF_ID.Value = System.Convert.ToString(userprofile.Id);
                        return;
                    }//End Add
                    else if (userprofile.Username != TxtUname.Text)
                    {
                        if (isUserExist)
                        {
                            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Username used please try another username');", true);
                            return;
                        }
                    }
                    // Edit needs both the hidden id and a signed-in profile, and updates the
                    // record found by the context's id, not by HF_ID; password and salt stay
                    // unchanged.
                    if (HF_ID.Value != "" && BelvaNorFrontContext.UserFrontProfile != null) //Edit
                    {
                        int ID = BelvaNorFrontContext.UserFrontProfile.UserEntity.Id;
                        userprofile = db.Customers.Where(c => c.Id == ID).FirstOrDefault();
                        userprofile.FirstName = TxtFirstName.Text.Trim();
                        userprofile.LastName = TxtLastName.Text.Trim();
                        userprofile.Email = TxtEmail.Text.Trim();                        
                        userprofile.Username = TxtUname.Text.Trim();
                        db.SaveChanges();

                    }


                }

            }
            catch (Exception err)
            {
                throw err;
            }
        }

        protected void LoginGuest_Click(object sender, EventArgs e)
        {
            try
            {
                using (var db = new BGEntities())
                {
                    var userprofile = new Customer();
                    var customer_customer_role_mapping = new Customer_CustomerRole_Mapping();
                    // A guest account is created once per session; if GuestID is already set, the
                    // click does nothing and no redirect happens.
                    if (Session["GuestID"] == null)
                    {
                        userprofile.CustomerGuid = Guid.NewGuid();

                        userprofile.CreatedOnUtc = DateTime.UtcNow;
                        userprofile.LastLoginDateUtc = DateTime.UtcNow;
                        userprofile.DateOfBirth = DateTime.MinValue;
                        userprofile.LastActivityDateUtc = DateTime.UtcNow;
                        userprofile.Active = true;
                        userprofile.IsAdmin = false;
                        userprofile.IsGuest = true;
                        // Every guest created here gets the same fixed username and no password.
                        userprofile.Username = "test@info.com";
                        userprofile.ChangePassNextLogin = false;
                        userprofile.BrandID = 0;
                        db.Customers.Add(userprofile);

                        customer_customer_role_mapping.Customer_Id = userprofile.Id;
                        customer_customer_role_mapping.CustomerRole_Id = (int)CustomerRoleEnum.Customer;
                        db.Customer_CustomerRole_Mapping.Add(customer_customer_role_mapping);
                        db.SaveChanges();

                        HF_ID.Value = System.Convert.ToString(userprofile.Id);

                        // GuestID marks this session as already having its guest account.
                        Session["GuestID"] = System.Convert.ToString(userprofile.Id);
                        // The session value is read as an object; when it is missing,
                        // Convert.ToInt32 gives 0 and the redirect goes to id=0.
                        int id = System.Convert.ToInt32(Session["Session_ProductId"]);
                        Response.Redirect("/Language/En/ProductDetailsArea/ProductDetails?id=" + id);
                    }
                }
            }
            catch (Exception err)
            {
                throw err;
            }

        }

        #endregion

    }
}
