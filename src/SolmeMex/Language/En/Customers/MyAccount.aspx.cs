/*
 * Serves the account page for either a guest or a signed-in customer. A guest is found through the
 * GuestID subkey of the LoginAsGuest cookie, and a signed-in customer through
 * BelvaNorFrontContext.UserFrontProfile. Page_Load and both click handlers check the cookie first.
 * GetCustomerDetails and FillOrderHistoryItem check the profile first, so when both exist they use
 * the signed-in profile. Order history is rebound on every request, but the profile text boxes are
 * filled only on the first request, so edits posted back reach Btn_Save_Click and
 * BtnChangePass_Click intact.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BelvaNor_Lib.Controllers;
using static BelvaNor_Lib.Customers.Customer;


namespace SolmeMex.Language.En.Customers
{
    public partial class MyAccount : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                HttpCookie lCookie = Request.Cookies["LoginAsGuest"];
                if (lCookie != null)
                {
                    // A missing GuestID subkey makes ToString throw, and a non-numeric value makes
                    // Convert.ToInt32 throw.
                    int guestid = Convert.ToInt32(lCookie["GuestID"].ToString());
                    // The next line reads the names without a null check, so the cookie's id must
                    // match an existing customer row.
                    BelvaNor_Lib.EF.Customer guest = db.Customers.Where(d => d.Id == guestid).FirstOrDefault();
                    LblProfileName.Text = guest.FirstName + " " + guest.LastName;
                    FillOrderHistoryItem();
                    // Refilling the boxes on postback would overwrite what the user typed before
                    // the save or change-password handler reads it.
                    if (!IsPostBack)
                        GetCustomerDetails();
                }
                else
                {
                    if (BelvaNorFrontContext.UserFrontProfile != null)
                    {
                        LblProfileName.Text = BelvaNorFrontContext.UserFrontProfile.UserEntity.FirstName + " " + BelvaNorFrontContext.UserFrontProfile.UserEntity.LastName;
                        FillOrderHistoryItem();
                        if (!IsPostBack)
                            GetCustomerDetails();
                    }
                    else
                    {
                        HF_SecurityStamp.Value = Guid.NewGuid().ToString();
                        // Response.Redirect ends the response here, so the relative path is
                        // resolved against this page's folder.
                        Response.Redirect("CustomerLogin");
                    }
                }
            }
        }
        /// <summary>
        /// Copies name, email and username into the text boxes. It does so only when the matched
        /// row also has a Customer role mapping, and otherwise leaves the boxes as they are.
        /// </summary>
        protected void GetCustomerDetails()
        {
            using (var db = new BelvaNor_Lib.EF.BGEntities())
            {
 
                HttpCookie lCookie = Request.Cookies["LoginAsGuest"];
                if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    int u_id = BelvaNorFrontContext.UserFrontProfile.UserEntity.Id;
                    // The two Where clauses combine, so the row needs both the id and at least one
                    // role mapping equal to the Customer role.
                    var customer = db.Customers.Where(c => c.Id == u_id).Where(c => c.Customer_CustomerRole_Mapping.Any(r => r.CustomerRole_Id == (int)CustomerRoleEnum.Customer)).FirstOrDefault();
                    if (customer != null)
                    {
                        TxtFirstName.Text = customer.FirstName;
                        TxtLastName.Text = customer.LastName;
                        TxtEmail.Text = customer.Email;
                        TxtUname.Text = customer.Username;
                    }
                   
                }
                else if (lCookie != null)
                {
                    int guestid = Convert.ToInt32(lCookie["GuestID"].ToString());
                    var customer = db.Customers.Where(c => c.Id == guestid).Where(c => c.Customer_CustomerRole_Mapping.Any(r => r.CustomerRole_Id == (int)CustomerRoleEnum.Customer)).FirstOrDefault();
                    if (customer != null)
                    {
                        TxtFirstName.Text = customer.FirstName;
                        TxtLastName.Text = customer.LastName;
                        TxtEmail.Text = customer.Email;
                        TxtUname.Text = customer.Username;
                    }
                   
                }
            }
        }
        /// <summary>
        /// Binds the repeater to the identified customer's non-deleted orders, highest OrderUID
        /// first. With no profile and no guest cookie, it sends the user to login instead.
        /// </summary>
        protected void FillOrderHistoryItem()
        {
            HttpCookie lCookie = Request.Cookies["LoginAsGuest"];
            if (BelvaNorFrontContext.UserFrontProfile != null)
            {
                using (var db = new BelvaNor_Lib.EF.BGEntities())
                {
                    if (BelvaNorFrontContext.UserFrontProfile != null)
                    {
                        // The projection fetches only these fields, and ItemsCount sums item
                        // quantities, so an order with lines of quantity 2 and 3 shows 5. ToList
                        // runs the query while the context is still open.
                        Repeater_Items.DataSource = db.Orders.Where(x => x.Deleted == false && x.CustomerId == BelvaNorFrontContext.UserFrontProfile.UserEntity.Id).OrderByDescending(x => x.OrderUID).Select(x => new { OrderUID = x.OrderUID, OrderTotal = x.OrderTotal, OrderGuidInt = x.OrderGuidInt, OrderGuid = x.OrderGuid, ItemsCount = x.OrderItems.Sum(i => i.Quantity) }).ToList();
                        Repeater_Items.DataBind();
                    }
                }
            }
            else if(lCookie != null)
            {
                int guestid = Convert.ToInt32(lCookie["GuestID"].ToString());
                using (var db = new BelvaNor_Lib.EF.BGEntities())
                {
                    Repeater_Items.DataSource = db.Orders.Where(x => x.Deleted == false && x.CustomerId == guestid).OrderByDescending(x => x.OrderUID).Select(x => new { OrderUID = x.OrderUID, OrderTotal = x.OrderTotal, OrderGuidInt = x.OrderGuidInt, OrderGuid = x.OrderGuid, ItemsCount = x.OrderItems.Sum(i => i.Quantity) }).ToList();
                    Repeater_Items.DataBind();
                }
            }
            else
            {
                // The absolute URL of this page is kept in session before redirecting, so the
                // login page can return here.
                Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                Response.Redirect("/Language/En/Customers/CustomerLogin");
            }
        }
        /// <summary>
        /// Saves the edited profile for the guest or signed-in customer. The profile branch reads
        /// UserFrontProfile without a null check, so a signed-in profile must exist when no guest
        /// cookie is present.
        /// </summary>
        protected void Btn_Save_Click(object sender, EventArgs e)
        {
            HttpCookie lCookie = Request.Cookies["LoginAsGuest"];
            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                int U_ID = 0;
                if (lCookie != null)
                {
                    U_ID = Convert.ToInt32(lCookie["GuestID"].ToString());
                }
                else
                {
                    U_ID = BelvaNorFrontContext.UserFrontProfile.UserEntity.Id;
                }
                BelvaNor_Lib.EF.Customer objcustomer = new BelvaNor_Lib.EF.Customer();
                BelvaNor_Lib.EF.Customer_CustomerRole_Mapping objcustomer_customer = new BelvaNor_Lib.EF.Customer_CustomerRole_Mapping();
                // True when any Customer-role account already uses the typed username, including
                // the current customer's own row.
                bool isUserExist = db.Customers.Where(c => c.Username == TxtUname.Text).Where(c => c.Customer_CustomerRole_Mapping.Any(r => r.CustomerRole_Id == (int)CustomerRoleEnum.Customer)).Any();
                if (!(Convert.ToString(U_ID) == "" && !isUserExist))
                {
                    var checkcustomer = db.Customers.Where(c => c.Id == U_ID).FirstOrDefault();
                    // The uniqueness check applies only when the username changes. Saving "ann" as
                    // "ann" passes even though isUserExist is true, while renaming to a taken name
                    // shows the message and returns without saving.
                    if (checkcustomer.Username != TxtUname.Text)
                    {
                        if (isUserExist)
                        {
                            // MessageShow is called by a startup script once the page renders in
                            // the browser.
                            Page.ClientScript.RegisterStartupScript(GetType(), "script", "MessageShow('Username used please try another username');", true);
                            return;
                        }
                    }
                    checkcustomer.FirstName = TxtFirstName.Text;
                    checkcustomer.LastName = TxtLastName.Text;
                    checkcustomer.Email = TxtEmail.Text;
                    checkcustomer.Username = TxtUname.Text;
                    // Only the tracked fields set above are written back.
                    db.SaveChanges();
                }
                else
                {
                    // Builds a new Customer-role account whose password is encrypted from the
                    // username, the typed password and the hidden field's stamp, and that stamp is
                    // also stored as the salt.
                    objcustomer.FirstName = TxtFirstName.Text;
                    objcustomer.LastName = TxtLastName.Text;
                    objcustomer.Email = TxtEmail.Text;
                    objcustomer.Username = TxtUname.Text;
                    objcustomer.Password = BelvaNor_Lib.Security.UserProfileManager.EncryptPassword(TxtUname.Text, TxtPass.Text, HF_SecurityStamp.Value);
                    objcustomer.PasswordSalt = HF_SecurityStamp.Value;
                    objcustomer.CreatedOnUtc = DateTime.UtcNow;
                    objcustomer.LastLoginDateUtc = DateTime.UtcNow;


                    db.Customers.Add(objcustomer);
                    objcustomer_customer.Customer_Id = objcustomer.Id;
                    objcustomer_customer.CustomerRole_Id = (int)CustomerRoleEnum.Customer;
                    db.Customer_CustomerRole_Mapping.Add(objcustomer_customer);
                    db.SaveChanges();
                }
            }
        }
        /// <summary>
        /// Re-encrypts the password from the lowercased username, the typed password and a salt
        /// joined with "+". For username "Ann", password "p" and salt "s", the encrypted text is
        /// "ann+p+s". The guest path also overwrites names, username and email from the boxes.
        /// </summary>
        protected void BtnChangePass_Click(object sender, EventArgs e)
        {
            HttpCookie lCookie = Request.Cookies["LoginAsGuest"];
            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                if (lCookie != null)
                {
                    int guestid = Convert.ToInt32(lCookie["GuestID"].ToString());
                    var customer = db.Customers.Where(c => c.Id == guestid).FirstOrDefault();
                    customer.FirstName = TxtFirstName.Text;
                    customer.LastName = TxtLastName.Text;
                    customer.Username = TxtUname.Text;
                    customer.Email = TxtEmail.Text;
                    customer.Password = Common.Encryption.Encrypt(TxtUname.Text.ToLower() + "+" +
                          TxtPass.Text + "+" + customer.PasswordSalt);
                    db.SaveChanges();


                }
                else
                {
                    int id = BelvaNorFrontContext.UserFrontProfile.UserEntity.Id;
                    var customer = db.Customers.Where(c => c.Id == id).FirstOrDefault();
                    // The salt here is the security stamp looked up by the typed username, not the
                    // stored PasswordSalt used on the guest path.
                    customer.Password = Common.Encryption.Encrypt(TxtUname.Text.ToLower() + "+" +
                          TxtPass.Text + "+" + BelvaNor_Lib.Security.UserProfileManager.GetSecurityStamp(TxtUname.Text));
                    
                    db.SaveChanges();
                }
            }
        }
    }
}
