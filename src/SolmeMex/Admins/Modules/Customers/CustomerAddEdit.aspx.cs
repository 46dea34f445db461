/*
 * Serves an admin page that creates or edits one customer account: edit mode when the query string
 * carries an id, otherwise a new record. On first load, Page_Load copies the id into a hidden
 * field and GetEntity fills the form, then the address, cart and order lists, each from its own
 * database context. With no id it makes a new security stamp and hides the edit-only controls. The
 * two hidden fields carry state across postbacks: HF_ID tells edit from create, and
 * HF_SecurityStamp supplies the salt for a new password. Save serves both save buttons, which
 * redirect only once HF_ID holds an id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;
using Telerik.Web.UI;
using System.Data.SqlClient;
using BelvaNor_Lib.Security;
using System.Collections.Generic;

namespace SolmeMex.Admins.Modules.Customers
{
    public partial class CustomerAddEdit : System.Web.UI.Page
    {

        /// <summary>
        /// Target of the redirects after saving or deleting, and of the not-found redirect, which
        /// appends a message in the query string.
        /// </summary>
        string ListURL = "/Admins/Modules/Customers/CustomerList";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; on postbacks the form values, including both hidden
            // fields, come back with the post and must not be overwritten before the button
            // handlers read them.
            if (!IsPostBack)
            {
                // A present, non-empty id selects edit mode; a non-numeric id makes
                // Convert.ToInt32 throw.
                if (Request.QueryString["id"] != null && Request.QueryString["id"] != "")
                {
                    HF_ID.Value = Request.QueryString["id"];
                    GetEntity(Convert.ToInt32(HF_ID.Value));
                    // Existing customers keep their stored password, so the field is optional
                    // here; the return skips the create-mode setup below.
                    RequiredFieldValidator_Pass.Visible = false;
                    return;
                }

                // New records get a fresh GUID stamp now; it survives postbacks in the hidden
                // field and becomes both an input to EncryptPassword and the stored PasswordSalt
                // in Save.
                HF_SecurityStamp.Value = Guid.NewGuid().ToString();
                // Delete, password change and the date labels apply only to a customer that
                // already exists.
                Btn_Delete.Visible = false;
                BtnChangePass.Visible = false;
                RequiredFieldValidator_Pass.Visible = true;
                LblCreatedDateTitle.Visible = false;
                LblLastLoginTitle.Visible = false;
            }

        }

        private void GetEntity(int id)
        {
            using (BGEntities _context = new BGEntities())
            {
                // Matches only customers mapped to the Customer role, so an id whose user lacks
                // that role is handled as not found.
                var data = _context.Customers.Where(c => c.Id == id).Where(c => c.Customer_CustomerRole_Mapping.Any(r => r.CustomerRole_Id == (int)BelvaNor_Lib.Customers.Customer.CustomerRoleEnum.Customer)).FirstOrDefault();
                if (data != null)
                {
                    TxtFirstName.Text = data.FirstName;
                    TxtLastName.Text = data.LastName;
                    // When DateOfBirth is an empty nullable value its ToString is empty, so a
                    // missing birth date leaves the text box blank.
                    if (data.DateOfBirth.ToString() != "")
                    {
                        TxtBirthdate.Text = Convert.ToString(data.DateOfBirth);
                    }
                    TxtEmail.Text = data.Email;
                    TxtUname.Text = data.Username;
                    TxtPass.Text = data.Password;
                    // The dropdown items must use the bool strings "True" and "False" for these
                    // selections to match.
                    DdlIsActive.SelectedValue = Convert.ToString(data.Active);
                    DdlChangePassNextLogin.SelectedValue = Convert.ToString(data.ChangePassNextLogin);

                    if (data.Gender != null)
                    {
                        RblGender.SelectedValue = Convert.ToString(data.Gender);
                    }
                    LblCreatedDate.Text = data.CreatedOnUtc.ToString();
                    LblLastLogin.Text = data.LastLoginDateUtc.ToString();
                    // Each of these helpers opens its own context and reads the customer id from
                    // the query string again rather than taking it as a parameter.
                    FillAddresses();
                    FillCurrentShoppingCart();
                    FillOrder();

                }
                else
                {
                    // Unknown ids, and customers without the Customer role, go back to the list
                    // with a message in the query string.
                    Response.Redirect(ListURL + "?msg=Customer Not Found");
                }
            }




        }

        private void FillCurrentShoppingCart()
        {


            using (BGEntities _context = new BGEntities())
            {

                int CustomerId = Convert.ToInt32(Request.QueryString["id"]);

                // Lists only items of the plain shopping-cart type on published products. Photo
                // and name come from the first picture and first language row, and are null when
                // none exist. ToList runs the query before the context is disposed.
                Repeater_Current_Shopping_Cart.DataSource = _context.ShoppingCartItems.Where(x => x.CustomerId == CustomerId && x.ShoppingCartTypeId == (int)BelvaNor_Lib.Utilities.Utility.ShoppingCartTypes.ShoppingCart && x.Product.Published == true).Select(c => new
                {
                    productPhotoUrl = c.Product.ProductPictures.Select(s => s.PhotoName).FirstOrDefault(),
                    productName = c.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                    quantity = c.Quantity,
                    attributeJson = c.AttributesJSON,
                    Product = c.Product
                }).ToList();



                Repeater_Current_Shopping_Cart.DataBind();
            }


        }
        private void FillOrder()
        {
            using (BGEntities _context = new BGEntities())
            {

                int CustomerId = Convert.ToInt32(Request.QueryString["id"]);

                // ItemsCount counts order item rows, not units: an order with one line of 3 units
                // and one of 1 unit shows 2. Orders are listed newest first.
                var data = _context.Orders.Where(o => o.CustomerId == CustomerId).Select(x => new
                {
                    x.OrderUID,
                    x.OrderTotal,
                    x.OrderGuidInt,
                    x.OrderGuid,
                    ItemsCount = x.OrderItems.Select(i => i.Quantity).Count(),
                    x.CreatedOnUtc,
                    x.CustomerId,
                    CustomerName = x.Customer.FirstName + " " + x.Customer.LastName,
                    CustomerEmail = x.Customer.Email,
                }).OrderByDescending(x => x.CreatedOnUtc).ToList();



                Repeater_OrderList.DataSource = data;
                Repeater_OrderList.DataBind();

                if (data.Count > 0)
                {
                    // The sum is formatted as currency in the server's culture; for example,
                    // orders of 10 and 15.5 show 25.50 with the currency symbol. An empty list
                    // shows a plain 0.
                    lbl_totalorders.Text = string.Format("{0:C}", data.Sum(x => x.OrderTotal));
                }
                else
                {
                    lbl_totalorders.Text = "0";
                }
            }


        }
        private void FillAddresses()
        {

            using (BGEntities _context = new BGEntities())
            {

                int CustomerId = Convert.ToInt32(Request.QueryString["id"]);

                var ListAddresses = _context.CustomerAddresses.Where(x => x.Customer_Id == CustomerId).ToList();
                Repeater_Addresses.DataSource = ListAddresses;
                Repeater_Addresses.DataBind();
            }


        }


        private void Save()
        {

            using (BGEntities _context = new BGEntities())
            {
                // save variabling

                Customer data = new Customer();
                Customer_CustomerRole_Mapping customer_CustomerRole_Mapping = new Customer_CustomerRole_Mapping();



                // Computed once for both branches, and only Customer-role accounts count, so the
                // same username under another role is not treated as taken.
                bool isUserNameExist = _context.Customers.Where(c => c.Username == TxtUname.Text)
                    .Where(c => c.Customer_CustomerRole_Mapping.Any(w => w.CustomerRole_Id == (int)BelvaNor_Lib.Customers.Customer.CustomerRoleEnum.Customer))
                    .Any();

                // Creates only when no id is held and the username is free. Every other case falls
                // to the else branch, which separates a create with a taken username from a normal
                // update.
                if (HF_ID.Value == "" && !isUserNameExist)
                {

                    // SAVE
                    data.FirstName = TxtFirstName.Text;
                    data.LastName = TxtLastName.Text;
                    if (TxtBirthdate.Text != "")
                    {
                        data.DateOfBirth = Convert.ToDateTime(TxtBirthdate.Text);
                    }

                    data.Email = TxtEmail.Text;
                    data.Username = TxtUname.Text;
                    data.Password = UserProfileManager.EncryptPassword(TxtUname.Text, TxtPass.Text, HF_SecurityStamp.Value);
                    data.PasswordSalt = HF_SecurityStamp.Value;
                    data.CreatedOnUtc = DateTime.UtcNow;
                    data.LastLoginDateUtc = DateTime.UtcNow;
                    data.Active = Convert.ToBoolean(DdlIsActive.SelectedValue);
                    data.ChangePassNextLogin = Convert.ToBoolean(DdlChangePassNextLogin.SelectedValue);
                    // RblGender needs a selection, since Convert.ToInt32 of an empty string
                    // throws.
                    data.Gender = Convert.ToInt32(RblGender.SelectedValue);

                    _context.Customers.Add(data);


                    customer_CustomerRole_Mapping.Customer_Id = data.Id;
                    customer_CustomerRole_Mapping.CustomerRole_Id = (int)BelvaNor_Lib.Customers.Customer.CustomerRoleEnum.Customer;

                    _context.Customer_CustomerRole_Mapping.Add(customer_CustomerRole_Mapping);
                    // One SaveChanges writes the customer and the role mapping together.
                    // Afterwards data.Id holds the key from the database, which is copied to HF_ID
                    // so the calling handler redirects.
                    _context.SaveChanges();

                    HF_ID.Value = Convert.ToString(data.Id);
                }
                else
                {
                    // Reached on create only when the username is taken. The message script runs
                    // in the browser and HF_ID stays empty, so neither save handler redirects.
                    if (HF_ID.Value == "")
                    {
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "MessageShow('Username used please try another username');", true);
                        return;
                    }

                    //GET ID

                    int ID = Convert.ToInt32(HF_ID.Value);
                    // A missing id returns null here, and the username comparison below then
                    // throws a NullReferenceException.
                    data = _context.Customers.Where(c => c.Id == ID).FirstOrDefault();

                    // Keeping the same username skips the uniqueness check, since the customer's
                    // own row would otherwise count as a clash.
                    if (data.Username != TxtUname.Text)
                    {
                        if (isUserNameExist)
                        {
                            Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "MessageShow('Username used please try another username');", true);
                            return;


                        }

                    }

                    data.FirstName = TxtFirstName.Text;
                    data.LastName = TxtLastName.Text;
                    // A blank birth date leaves any stored DateOfBirth as it was.
                    if (TxtBirthdate.Text != "")
                    {
                        data.DateOfBirth = Convert.ToDateTime(TxtBirthdate.Text);
                    }

                    data.Email = TxtEmail.Text;
                    data.Username = TxtUname.Text;
                    data.Active = Convert.ToBoolean(DdlIsActive.SelectedValue);
                    data.ChangePassNextLogin = Convert.ToBoolean(DdlChangePassNextLogin.SelectedValue);
                    data.Gender = Convert.ToInt32(RblGender.SelectedValue);
                    // Password and salt are not touched on update; only BtnChangePass writes the
                    // password for an existing customer.
                    _context.SaveChanges();
                }


            }


        }

        protected void Btn_Save_Click1(object sender, EventArgs e)
        {
            Save();

            // HF_ID stays empty only when Save rejected a new username, so the page stays open to
            // show the message.
            if (HF_ID.Value != "")
            {
                Response.Redirect(ListURL);
            }
        }

        protected void Btn_SaveContinue_Click1(object sender, EventArgs e)
        {
            Save();

            if (HF_ID.Value != "")
            {
                // Reloads in edit mode for the saved id, which also fills the cart, order and
                // address lists.
                Response.Redirect("/Admins/Modules/Customers/CustomerAddEdit?id=" + HF_ID.Value + "");
            }

        }

        protected void Btn_Delete_Click1(object sender, EventArgs e)
        {

            using (BGEntities _context = new BGEntities())
            {


                Customer data = new Customer();
                // The button is hidden on create, so HF_ID normally holds a numeric id here; an
                // empty value would make Convert.ToInt32 throw.
                int UserID = Convert.ToInt32(HF_ID.Value);
                data = _context.Customers.Where(c => c.Id == UserID).FirstOrDefault();

                if (data != null)
                {
                    _context.Customers.Remove(data);
                    _context.SaveChanges();
                }


                // Redirects whether or not a row was removed.
                Response.Redirect(ListURL);

            }

        }

        protected void BtnChangePass_Click1(object sender, EventArgs e)
        {

            using (BGEntities _context = new BGEntities())
            {

                int UserID = Convert.ToInt32(HF_ID.Value);
                Customer customer = _context.Customers.Where(c => c.Id == UserID).FirstOrDefault();

                // The stored value encrypts the lowercased username, a plus sign, the new
                // password, another plus sign, and the stamp that GetSecurityStamp returns for
                // that username.
                customer.Password = Common.Encryption.Encrypt(TxtUname.Text.ToLower() + "+" + TxtPass.Text + "+" + UserProfileManager.GetSecurityStamp(TxtUname.Text));

                _context.SaveChanges();


            }

        }
    }
}
