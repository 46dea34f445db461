/*
 * Runs the checkout page: on first load it binds the country and state lists and the cart summary,
 * works out the product total from a DiscountAtOrder result or from the cart rows, adds shipping
 * through Calc, and prefills the address form from the customer's first stored address. The buyer
 * is either a guest, identified by the GuestID value of the "LoginAsGuest" cookie, or the
 * signed-in BelvaNorFrontContext.UserFrontProfile. State crosses postbacks in hidden fields:
 * HF_TotalProduct and HF_ProductsCount feed Calc and getfees, HF_shiphdnolddd carries shipping
 * into the order, HF_Address_Id picks insert or update, and HF_DiscountPercentage carries a coupon
 * total. Btn_Save_Click saves customer and address, writes an Order with OrderItems, lowers stock,
 * empties the cart, mails and redirects.
 */
using BelvaNor_Lib.BL;
using BelvaNor_Lib.DiscountsOrOffers;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Models;
using BelvaNor_Lib.Utilities;
using Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Web;
using BelvaNor_Lib.Controllers;
using static BelvaNor_Lib.Customers.Customer;

namespace SolmeMex.Language.En.Customers
{
    public partial class Checkout : System.Web.UI.Page
    {
        /// <summary>
        /// Of these fields, only strproductID is assigned in the code shown here, once per cart
        /// item in the summary loops of Btn_Save_Click.
        /// </summary>
        string ProductName, strLanguage, strproductID, strQuantity, strSize, strcolor, strHieght;
        protected decimal SubTotal;
        /// <summary>
        /// Text form of the running total shown in Totallbl; Page_Load, Calc and
        /// Btn_ApplyCoupon_Click each overwrite it, so its value is whatever the last of them in
        /// this request produced.
        /// </summary>
        protected string Total;
        protected int discountoftotal = 0;
        /// <summary>
        /// Set only by Calc, as the fee from getfees multiplied by the summed item count in
        /// HF_ProductsCount.
        /// </summary>
        protected decimal shippingprice = 0;
        protected int discountofprice = 0;
        /// <summary>
        /// Builds up an HTML listing of ordered items and their attributes in Btn_Save_Click; as an
        /// instance field it starts empty on every request.
        /// </summary>
        private string strFullOrder = "";
        /// <summary>
        /// Prepares the form on the first GET only, for a guest (cookie checked first) or a
        /// signed-in user; with neither, only the list and repeater binding runs, and
        /// FillProductDetails redirects to registration.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On postbacks the controls keep their values through view state, and the event
            // handlers recompute totals themselves.
            if (!IsPostBack)
            {
                // FillStates must come after FillCountries because it reads
                // DdlCountry.SelectedValue, which FillCountries sets to its default.
                FillCountries();
                FillStates();
                FillProductDetails();

                // A guest checkout carries this cookie; its GuestID value serves as the customer
                // id for cart, discount and address lookups.
                HttpCookie cookie = Request.Cookies["LoginAsGuest"];
                if (cookie != null)
                {
                    // Convert.ToInt32 throws FormatException if GuestID is not numeric, and
                    // ToString on a missing GuestID key throws NullReferenceException.
                    int guest_id = Convert.ToInt32(cookie["GuestID"].ToString());

                    using (BGEntities entities = new BGEntities())
                    {
                        // Result supplies Quantity and Price per cart row, used below for the
                        // subtotal and the item count.
                        var Result = ShoppingCart_BL.GetShoppingCart(guest_id, (int)Utility.ShoppingCartTypes.ShoppingCart, 2);

                        // A null result from CalculateDiscount takes the plain-sum branch;
                        // otherwise its before, after and discount values fill the labels.
                        var discount = new DiscountAtOrder(guest_id, new List<string>()).CalculateDiscount();
                        // An empty cart sends the user to MyAccount instead of showing the
                        // checkout form.
                        if (Result.Count > 0)
                        {
                            if (discount != null)
                            {
                                // With a discount, Total is the after-discount price while
                                // SubTotalLbl shows the price before it and DiscountLbl the
                                // discount value.
                                Total = discount.priceAfterDiscount.ToString();
                                SubTotalLbl.Text = discount.priceBeforeDiscount.ToString();
                                DiscountLbl.Text = discount.discountValue.ToString();
                            }
                            else
                            {
                                // Without a discount the total is the sum of Quantity×Price, e.g.
                                // rows 2×10 and 1×5 give 25.
                                Total = Result.Sum(x => x.Quantity * x.Price).ToString();
                                SubTotalLbl.Text = Result.Sum(x => x.Quantity * x.Price).ToString();
                            }
                            // HF_TotalProduct keeps the product total without shipping so Calc can
                            // add the fee to it on later postbacks; HF_ProductsCount is the summed
                            // quantity, e.g. 3 for quantities 2 and 1.
                            HF_TotalProduct.Value = Total;
                            HF_ProductsCount.Value = Result.Sum(x => x.Quantity).ToString();
                            totalhdnolddd.Value = Total;
                            Totallbl.Text = Total;

                            // Only the first CustomerAddress row linked to this customer is used
                            // to prefill the form.
                            var customerAddress = entities.CustomerAddresses.Where(x => x.Customer_Id == guest_id).FirstOrDefault();
                            if (customerAddress != null)
                            {
                                HF_Address_Id.Value = Convert.ToString(customerAddress.Address_Id);
                                fnametxt.Text = customerAddress.Address.FirstName;
                                lnametxt.Text = customerAddress.Address.LastName;
                                mobiletxt.Text = customerAddress.Address.PhoneNumber;
                                companytxt.Text = customerAddress.Address.Company;
                                emailtxt.Text = customerAddress.Address.Email;
                                citytxt.Text = customerAddress.Address.City;
                                addresstxt.Text = customerAddress.Address.Address1;
                                TxtVatNumber.Text = customerAddress.Address.VatNumber;
                                // The country is selected before FillStates so the state list is
                                // loaded for it; the saved state is then chosen from that fresh
                                // list.
                                DdlCountry.SelectedValue = Convert.ToString(customerAddress.Address.CountryId);
                                FillStates();
                                // The navigation property is checked, then the state is selected
                                // by its StateProvinceId value.
                                if (customerAddress.Address.StateProvince != null)
                                {
                                    DdlState.SelectedValue = Convert.ToString(customerAddress.Address.StateProvinceId);
                                }
                                // HF_currentcountry records the country the form was prefilled
                                // with; it is not read elsewhere in this class.
                                HF_currentcountry.Value = Convert.ToString(customerAddress.Address.CountryId);
                                // Shipping depends on the country and state just selected, so Calc
                                // runs only after both are set.
                                Calc();
                                zipcodetxt.Text = customerAddress.Address.ZipPostalCode;
                            }
                            
                        }
                        else
                        {
                            // Response.Redirect(string) ends the response, so nothing after it in
                            // this request runs.
                            Response.Redirect("MyAccount");
                        }
                    }

                    // Calc runs here in every non-redirected case; when no address was prefilled
                    // this gives the shipping for the default country, and when one was it repeats
                    // the earlier call with the same inputs.
                    Calc();
                }
                else if (BelvaNorFrontContext.UserFrontProfile != null) //cookie is null
                {
                    // Same steps as the guest branch, keyed by the signed-in user's Id.
                    using (BGEntities entities = new BGEntities())
                    {
                        var Result = ShoppingCart_BL.GetShoppingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, (int)Utility.ShoppingCartTypes.ShoppingCart, 2);

                        // The discount is computed for the signed-in user's id, exactly as the
                        // guest branch does for guest_id.
                        var discount = new DiscountAtOrder(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, new List<string>()).CalculateDiscount();
                        if (Result.Count > 0)
                        {
                            if (discount != null)
                            {
                                Total = discount.priceAfterDiscount.ToString();
                                SubTotalLbl.Text = discount.priceBeforeDiscount.ToString();
                                DiscountLbl.Text = discount.discountValue.ToString();
                            }
                            else
                            {
                                // Only the signed-in branch has this Buy-N-Get-N-Free rule; the
                                // guest branch sums every row plainly.
                                double sumOfdiscounted = 0;
                                double nondiscounted = 0;
                                //calcualte discount
                                foreach (var item in Result)
                                {
                                    if (item.BuyNGetNFree == true)
                                    {
                                        // A flagged row loses one unit's price: quantity 3 at 10
                                        // gives 3×10 − 10 = 20; an unflagged row 2 at 5 adds 10,
                                        // so Total becomes 30.
                                        sumOfdiscounted += Convert.ToDouble(item.Quantity * item.Price - item.Price);
                                    }
                                    else
                                    {
                                        nondiscounted += Convert.ToDouble(item.Quantity * item.Price);
                                    }
                                }
                                // Both the total and the subtotal label take the same combined
                                // figure, and no DiscountLbl is set in this case.
                                Total = Convert.ToString(sumOfdiscounted + nondiscounted);
                                SubTotalLbl.Text = Convert.ToString(sumOfdiscounted + nondiscounted);
                            }
                            HF_TotalProduct.Value = Total;
                            HF_ProductsCount.Value = Result.Sum(x => x.Quantity).ToString();
                            totalhdnolddd.Value = Total;
                            Totallbl.Text = Total;

                            // Only the first linked address of the signed-in user is used to
                            // prefill the form.
                            var customerAddress = entities.CustomerAddresses.Where(x => x.Customer_Id == BelvaNorFrontContext.UserFrontProfile.UserEntity.Id).FirstOrDefault();
                            if (customerAddress != null)
                            {
                                HF_Address_Id.Value = Convert.ToString(customerAddress.Address_Id);
                                fnametxt.Text = customerAddress.Address.FirstName;
                                lnametxt.Text = customerAddress.Address.LastName;
                                mobiletxt.Text = customerAddress.Address.PhoneNumber;
                                companytxt.Text = customerAddress.Address.Company;
                                emailtxt.Text = customerAddress.Address.Email;
                                citytxt.Text = customerAddress.Address.City;
                                addresstxt.Text = customerAddress.Address.Address1;
                                TxtVatNumber.Text = customerAddress.Address.VatNumber;
                                DdlCountry.SelectedValue = Convert.ToString(customerAddress.Address.CountryId);
                                // FillStates reloads the state list for the just-selected country
                                // before the saved state is chosen.
                                FillStates();
                                if (customerAddress.Address.StateProvince != null)
                                {
                                    DdlState.SelectedValue = Convert.ToString(customerAddress.Address.StateProvinceId);
                                }
                                HF_currentcountry.Value = Convert.ToString(customerAddress.Address.CountryId);
                                // Shipping must follow the prefilled country and state, so Calc
                                // runs after they are selected.
                                Calc();
                                zipcodetxt.Text = customerAddress.Address.ZipPostalCode;
                            }

                        }
                        else
                        {
                            // An empty cart sends the signed-in user to MyAccount.
                            Response.Redirect("MyAccount");
                        }
                    }
                    // Runs after the using block; with a prefilled address this is the second Calc
                    // on the same inputs.
                    Calc();
                }
            }

        }
        /// <summary>
        /// Binds Repeater_ProductDetails to name, quantity and price per cart row. Unlike Page_Load
        /// it checks the signed-in profile before the guest cookie; with neither it stores the
        /// current URL in Session["ReturnUrl"] and redirects to customer registration.
        /// </summary>
        protected void FillProductDetails()
        {
            var cookie = Request.Cookies["LoginAsGuest"];

            if (BelvaNorFrontContext.UserFrontProfile != null)
            {
                using (BGEntities entities = new BGEntities())
                {
                    // Name is the first ProductLanguages entry with no language filter, and Price
                    // is the product's own Price field, while Quantity comes from the cart row.
                    var Result =
                        entities.ShoppingCartItems.Where(x => x.CustomerId == BelvaNorFrontContext.UserFrontProfile.UserEntity.Id && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart)
                        .Select(x => new
                        {
                            Name = x.Product.ProductLanguages
                            .Select(n => n.ProductName)
                            .FirstOrDefault(),
                            Quantity = x.Quantity,
                            Price = x.Product.Price

                        }).ToList();

                    Repeater_ProductDetails.DataSource = Result;
                    Repeater_ProductDetails.DataBind();

                }
            }
            else if (cookie != null)
            {
                // Same query as above, keyed by the guest id from the cookie.
                int guest_id = Convert.ToInt32(cookie["GuestID"].ToString());
                using (BGEntities entities = new BGEntities())
                {
                    var Result =
                        entities.ShoppingCartItems.Where(x => x.CustomerId == guest_id && x.ShoppingCartTypeId == (int)Utility.ShoppingCartTypes.ShoppingCart)
                        .Select(x => new
                        {
                            Name = x.Product.ProductLanguages
                            .Select(n => n.ProductName)
                            .FirstOrDefault(),
                            Quantity = x.Quantity,
                            Price = x.Product.Price

                        }).ToList();

                    Repeater_ProductDetails.DataSource = Result;
                    Repeater_ProductDetails.DataBind();

                }
            }
            else
            {
                // Session["ReturnUrl"] holds the absolute URL of this page so the registration
                // flow can return to it.
                Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                Response.Redirect("/Language/En/Customers/CustomerRegister");
            }
        }
        /// <summary>
        /// Recomputes shipping and the grand total from hidden fields: shipping is the getfees
        /// result times HF_ProductsCount, added to HF_TotalProduct. E.g. fee 4, count 3, products
        /// 25 give shipping 12 and Total 37. Both fields must hold numbers first, since Convert
        /// throws FormatException on an empty string.
        /// </summary>
        private void Calc()
        {
            shippingprice = getfees();
            // The fee is multiplied by the number of units, so it scales with quantity, not with
            // the number of cart rows.
            shippingprice = shippingprice * Convert.ToInt32(HF_ProductsCount.Value);
            shiplbl.Text = Convert.ToString(shippingprice);
            // HF_shiphdnolddd keeps the shipping amount across postbacks; Btn_Save_Click stores it
            // as the order's OrderShippingExclTax.
            HF_shiphdnolddd.Value = Convert.ToString(shippingprice);
            Total = (Convert.ToDecimal(HF_TotalProduct.Value) + shippingprice).ToString();
            Totallbl.Text = Total;
        }
        /// <summary>
        /// Binds every country sorted by name, with Name as text and Id as value, then preselects
        /// Id 32; setting SelectedValue to an Id that is not in the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        protected void FillCountries()
        {
            using (BelvaNor_Lib.EF.BGEntities entities = new BelvaNor_Lib.EF.BGEntities())
            {
                List<BelvaNor_Lib.EF.Country> Result = entities.Countries.OrderBy(x => x.Name).ToList();
                DdlCountry.DataTextField = "Name";
                DdlCountry.DataValueField = "Id";
                DdlCountry.DataSource = Result;
                DdlCountry.DataBind();
                DdlCountry.SelectedValue = "32";
            }
        }
        /// <summary>
        /// Loads the states of the selected country sorted by name; with no country selected it
        /// does nothing, leaving whatever state list was there.
        /// </summary>
        protected void FillStates()
        {
            if (!String.IsNullOrEmpty(DdlCountry.SelectedValue))
            {
                int CountryID = Convert.ToInt32(DdlCountry.SelectedValue);
                using (BelvaNor_Lib.EF.BGEntities entities = new BelvaNor_Lib.EF.BGEntities())
                {
                    List<BelvaNor_Lib.EF.StateProvince> Result = entities.StateProvinces.Where(x => x.CountryId == CountryID).OrderBy(x => x.Name).ToList();
                    DdlState.DataTextField = "Name";
                    DdlState.DataValueField = "Id";
                    DdlState.DataSource = Result;
                    DdlState.DataBind();

                    // For a country without states the list is emptied, so DdlState.SelectedValue
                    // is empty; getfees then uses the country-only fee, and Btn_Save_Click leaves
                    // StateProvinceId unset.
                    if (Result.Count == 0)
                    {
                        DdlState.Items.Clear();
                        DdlState.SelectedIndex = -1;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the fee of the tier with the largest ShippingItemsCount not above the item
        /// count: with tiers 1→5 and 3→4 and 4 items, the 3-item tier wins and 4 is returned. No
        /// matching tier gives FirstOrDefault's 0. Reads HF_ProductsCount and DdlCountry, so both
        /// must hold numbers.
        /// </summary>
        public decimal getfees()
        {
            int CountryID;
            int ItemsCount = 0;
            using (BelvaNor_Lib.EF.BGEntities entities = new BelvaNor_Lib.EF.BGEntities())
            {
                double ShippFees = 0;
                ItemsCount = Convert.ToInt32(HF_ProductsCount.Value);
                CountryID = Convert.ToInt32(DdlCountry.SelectedValue);
                // This country-level query ignores StateProvinceID, so it can match rows of any
                // state of the country.
                ShippFees = entities.ShippingFees.Where(x => x.CountryID == CountryID && x.ShippingItemsCount <= ItemsCount).OrderByDescending(x => x.ShippingItemsCount).Select(x => x.ShippingFees).FirstOrDefault();
                // With a state selected the state-specific result replaces the country result,
                // even when the state query finds no row and yields 0.
                if (DdlState.SelectedValue != "")
                {
                    int StateID = Convert.ToInt32(DdlState.SelectedValue);
                    ShippFees = entities.ShippingFees.Where(x => x.CountryID == CountryID && x.StateProvinceID == StateID && x.ShippingItemsCount <= ItemsCount).OrderByDescending(x => x.ShippingItemsCount).Select(x => x.ShippingFees).FirstOrDefault();
                }

                // ShippingFees values are doubles, cast to decimal for Calc.
                return (decimal)ShippFees;
            }
        }
        /// <summary>
        /// Recomputes shipping for the newly chosen country with whatever state is currently
        /// selected in DdlState.
        /// </summary>
        protected void DdlCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            Calc();
        }
        /// <summary>
        /// Recomputes shipping for the newly chosen state.
        /// </summary>
        protected void DdlState_SelectedIndexChanged(object sender, EventArgs e)
        {
            Calc();
        }
        /// <summary>
        /// Adds a self-submitting form to the page's controls, so when the page renders the browser
        /// immediately posts data to destinationUrl; it must be called before the page renders.
        /// </summary>
        public static void RedirectAndPOST(System.Web.UI.Page page, string destinationUrl,
    System.Collections.Specialized.NameValueCollection data)
        {
            //Prepare the Posting form
            string strForm = PreparePOSTForm(destinationUrl, data);
            //Add a literal control the specified page holding the Post Form, this is to submit the Posting form with the request.
            page.Controls.Add(new System.Web.UI.LiteralControl(strForm));
        }
        /// <summary>
        /// Each key of data becomes a hidden input with that name and value, inside a form named
        /// and identified as PostForm.
        /// </summary>
        private static String PreparePOSTForm(string url, NameValueCollection data)
        {
            //Set a name for the form
            string formID = "PostForm";
            //Build the form using the specified data to be posted.
            StringBuilder strForm = new StringBuilder();
            strForm.Append("<form id=\"" + formID + "\" name=\"" +
                           formID + "\" action=\"" + url +
                           "\" method=\"POST\">");

            // Enumerating a NameValueCollection yields its keys, and data[key] joins several
            // values stored under one key with commas.
            foreach (string key in data)
            {
                strForm.Append("<input type=\"hidden\" name=\"" + key +
                               "\" value=\"" + data[key] + "\">");
            }
            strForm.Append("</form>");
            // Build the JavaScript that will do the Posting operation.
            StringBuilder strScript = new StringBuilder();
            strScript.Append("<script language='javascript'>");
            // document.PostForm resolves through the form's name attribute, which is why the form
            // markup has to come first.
            strScript.Append("var v" + formID + " = document." +
                             formID + ";");
            strScript.Append("v" + formID + ".submit();");
            strScript.Append("</script>");
            //Return the form and the script concatenated.
            //(The order is important, Form then JavaScript)
            return strForm.ToString() + strScript.ToString();
        }
        /// <summary>
        /// Runs only when the page validators pass. The guest branch first merges into an existing
        /// customer account or updates the guest's own record, then saves the address and creates
        /// the order; the signed-in branch skips the customer step; with neither identity the user
        /// goes to Logout.
        /// </summary>
        protected void Btn_Save_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                if (HF_DiscountPercentage.Value != "") // the coupon's total is worked out here again, not taken from the form
                {
                    // Clearing the field first means the coupon handler refills it only if the
                    // code in TxtCoupon still matches an active discount; otherwise it stays empty
                    // and the order total falls back to the order discount or the plain sum.
                    HF_DiscountPercentage.Value = "";
                    Btn_ApplyCoupon_Click(sender, e);
                }
                HttpCookie cookie = Request.Cookies["LoginAsGuest"];
                if (cookie != null)
                {
                    using (BGEntities entities = new BGEntities())
                    {

                    int guest_id = Convert.ToInt32(cookie["GuestID"].ToString());
                    Customer_CustomerRole_Mapping Map = new Customer_CustomerRole_Mapping();
                    // Matches an account whose Username equals the typed email as entered, not
                    // trimmed, and that has the Customer role.
                    if (entities.Customers.Any(c => c.Username == emailtxt.Text
                        && c.Customer_CustomerRole_Mapping.Where(w => w.CustomerRole_Id == (int)CustomerRoleEnum.Customer).Any()))
                    {
                        // The existing account's names and email are overwritten with the trimmed
                        // form values.
                        var existingCustomer = entities.Customers.Where(d => d.Username == emailtxt.Text).FirstOrDefault();
                        existingCustomer.FirstName = fnametxt.Text.Trim();
                        existingCustomer.LastName = lnametxt.Text.Trim();
                        existingCustomer.Email = emailtxt.Text.Trim();
                        existingCustomer.Username = emailtxt.Text.Trim();

                        // The cart rows read for the guest are given the existing account's id,
                        // with a save after each row.
                        List<C_Customer_ShoppingCartItem> Result = ShoppingCart_BL.GetShoppingCart(guest_id, (int)Utility.ShoppingCartTypes.ShoppingCart, 2);

                        foreach (var item in Result)
                        {
                            item.CustomerId = existingCustomer.Id;
                            entities.SaveChanges();

                        }
                        var customer = entities.Customers.Where(d => d.Id == guest_id).FirstOrDefault();

                        entities.SaveChanges();

                        // From here guest_id holds the existing account's id, so the address, cart
                        // re-read and order below are attached to that account.
                        guest_id = existingCustomer.Id;
                        // This writes a cookie named GuestID, separate from the GuestID value
                        // inside LoginAsGuest that Page_Load and this handler read.
                        Response.Cookies["GuestID"].Value = Convert.ToString(guest_id);

                        }
                        else
                        {
                            // No matching account, so the guest's own customer row takes the
                            // trimmed names and email.
                            var customer = entities.Customers.Where(d => d.Id == guest_id).FirstOrDefault();
                            customer.FirstName = fnametxt.Text.Trim();
                            customer.LastName = lnametxt.Text.Trim();
                            customer.Email = emailtxt.Text.Trim();
                            customer.Username = emailtxt.Text.Trim();
                            entities.SaveChanges();

                            Response.Cookies["GuestID"].Value = Convert.ToString(customer.Id);
                    }

                        // AddressID becomes positive only once an address is known to be saved or
                        // selected; it gates order creation below.
                        int AddressID = 0;
                        // An empty HF_Address_Id means no address was prefilled, so a new Address
                        // and a primary CustomerAddress link are inserted; otherwise the linked
                        // address is updated in place.
                        if (HF_Address_Id.Value == "")
                        {
                            var address = new Address();
                            address.FirstName = fnametxt.Text;
                            address.LastName = lnametxt.Text;
                            address.Email = emailtxt.Text;
                            address.Company = companytxt.Text;
                            address.CountryId = Convert.ToInt32(DdlCountry.SelectedValue);
                            // StateProvinceId is set only when a state is selected, e.g. not for a
                            // country without states.
                            if (!String.IsNullOrEmpty(DdlState.SelectedValue))
                            {
                                address.StateProvinceId = Convert.ToInt32(DdlState.SelectedValue);
                            }

                            address.City = citytxt.Text;
                            address.Address1 = addresstxt.Text;
                            address.ZipPostalCode = zipcodetxt.Text;
                            address.PhoneNumber = mobiletxt.Text;
                            address.FaxNumber = "";
                            address.CreatedOnUtc = DateTime.UtcNow;
                            address.VatNumber = TxtVatNumber.Text;
                            entities.Addresses.Add(address);

                            var map = new CustomerAddress();
                            map.Customer_Id = guest_id;
                            map.Address_Id = address.Id;
                            map.AddDate = DateTime.UtcNow;
                            map.IsPrimary = true;
                            entities.CustomerAddresses.Add(map);

                            // After the save the new Address's Id is copied to HF_Address_Id so a
                            // repeated submit updates this address instead of inserting another.
                            if (entities.SaveChanges() != -1)
                            {
                                HF_Address_Id.Value = Convert.ToString(address.Id);
                                AddressID = Convert.ToInt32(HF_Address_Id.Value);
                            }
                        }
                        else
                        {
                            AddressID = Convert.ToInt32(HF_Address_Id.Value);
                            // The address is looked up by both the customer id and the prefilled
                            // address id.
                            var customerAddress = entities.CustomerAddresses.Where(x => x.Customer_Id == guest_id && x.Address_Id == AddressID).FirstOrDefault();
                            customerAddress.Address.FirstName = fnametxt.Text;
                            customerAddress.Address.LastName = lnametxt.Text;
                            customerAddress.Address.Email = emailtxt.Text;
                            customerAddress.Address.Company = companytxt.Text;
                            customerAddress.Address.CountryId = Convert.ToInt32(DdlCountry.SelectedValue);
                            if (!String.IsNullOrEmpty(DdlState.SelectedValue))
                            {
                                customerAddress.Address.StateProvinceId = Convert.ToInt32(DdlState.SelectedValue);
                            }

                            customerAddress.Address.City = citytxt.Text;
                            customerAddress.Address.Address1 = addresstxt.Text;
                            customerAddress.Address.ZipPostalCode = zipcodetxt.Text;
                            customerAddress.Address.PhoneNumber = mobiletxt.Text;
                            customerAddress.Address.FaxNumber = "";
                            customerAddress.Address.VatNumber = TxtVatNumber.Text;
                            customerAddress.IsPrimary = true;

                            entities.SaveChanges();
                        }
                        if (AddressID > 0)
                        {
                            var NewOrderGuid = Guid.NewGuid();
                            // The cart is read again under the current guest_id and the item count
                            // refreshed before Calc, so shipping matches the cart being ordered.
                            List<C_Customer_ShoppingCartItem> Result = ShoppingCart_BL.GetShoppingCart(guest_id, (int)Utility.ShoppingCartTypes.ShoppingCart, 2);
                            HF_ProductsCount.Value = Result.Sum(x => x.Quantity).ToString();
                            Calc();
                            Total = Totallbl.Text;

                            var Order = new Order();
                            var discount = new DiscountAtOrder(guest_id, new List<string>()).CalculateDiscount();
                            if (Result.Count() > 0)
                            {
                                // OrderTotal comes, in this order, from the order-level discount's
                                // priceAfterDiscount, else the coupon total in
                                // HF_DiscountPercentage, else the sum of Quantity×Price; shipping
                                // is stored separately in OrderShippingExclTax.
                                var totalWithDiscuont = "";
                                if (discount != null)
                                {
                                    totalWithDiscuont = discount.priceAfterDiscount.ToString();
                                }
                                else if (HF_DiscountPercentage.Value != "")
                                {
                                    totalWithDiscuont = HF_DiscountPercentage.Value;
                                }
                                else
                                {
                                    totalWithDiscuont = Result.Sum(x => x.Quantity * x.Price).ToString();
                                }
                                
                                // Convert.ToDecimal parses with the current culture, matching how
                                // the values were turned into strings above.
                                decimal TotalWithDiscoun = Convert.ToDecimal(totalWithDiscuont);

                                // Billing and shipping both point to the customer's first linked
                                // address.
                                var customerAddress = entities.CustomerAddresses.Where(x => x.Customer_Id == guest_id).FirstOrDefault();

                                Order.BillingAddressId = customerAddress.Address_Id;
                                Order.CreatedOnUtc = DateTime.UtcNow;
                                Order.CustomerCurrencyCode = GeneralUtilities.AppSettings("currency");
                                Order.CustomerId = guest_id;
                                Order.CustomerLanguageId = 1; //(1=en ;)
                                Order.Deleted = false;
                                Order.OrderDiscount = (decimal)0.0000;
                                Order.OrderGuid = NewOrderGuid;
                                // This integer form of the order GUID is what the success redirect
                                // passes as OrderCustID.
                                Order.OrderGuidInt = GeneralUtilities.GetGuidToUInt32(NewOrderGuid);
                                Order.OrderStatusId = 1;//(1 = pending ))
                                // Starts as the plain sum; when a discount object exists it is
                                // replaced by priceBeforeDiscount, and the after-discount price
                                // goes into OrderSubTotalDiscountExclTax.
                                Order.OrderSubtotalExclTax = Result.Sum(x => x.Quantity * x.Price);
                                Order.OrderTotal = TotalWithDiscoun;
                                Order.PaymentStatusId = 1;
                        
                                Order.ShippingAddressId = customerAddress.Address_Id;
                                Order.ShippingStatusId = 1;
                                Order.ShippingProviderID = 1;
                                Order.OrderShippingExclTax = Convert.ToDecimal(HF_shiphdnolddd.Value);
                                Order.StoreId = 1;
                                if (discount != null)
                                {
                                    Order.OrderSubtotalExclTax = discount.priceBeforeDiscount;
                                    Order.OrderSubTotalDiscountExclTax = discount.priceAfterDiscount;
                                    Order.OrderDiscount = discount.discountValue;
                                }
                               
                                entities.Orders.Add(Order);



                                // For each cart row the product's StockQuantity drops by the
                                // ordered quantity, and int? arithmetic yields null if either
                                // value is null.
                                foreach (var ShoppingCartItemEntity in Result.ToList())
                                {
                                    var productEntity = entities.Products.Where(p => p.Id == ShoppingCartItemEntity.ProductId).FirstOrDefault();
                                    int? existingQuantity = productEntity.StockQuantity;
                                    int? newQuantity = ShoppingCartItemEntity.Quantity;
                                    productEntity.StockQuantity = existingQuantity - newQuantity;

                                    var OrderItem = new OrderItem();
                                    OrderItem.OrderId = Order.OrderUID;
                                    OrderItem.ProductId = ShoppingCartItemEntity.ProductId;
                                    OrderItem.AttributesXml = ShoppingCartItemEntity.AttributesJSON;
                                    OrderItem.OrderItemGuid = Guid.NewGuid();
                                    // PriceExclTax is the line total, e.g. 3×10 = 30, while
                                    // UnitPriceExclTax keeps 10; AttributesJSON is copied into
                                    // AttributesXml unchanged.
                                    OrderItem.PriceExclTax = ShoppingCartItemEntity.Quantity * ShoppingCartItemEntity.Price;
                                    OrderItem.Quantity = ShoppingCartItemEntity.Quantity;
                                    OrderItem.UnitPriceExclTax = ShoppingCartItemEntity.Price;
                                    entities.OrderItems.Add(OrderItem);
                                }

                                // Each cart row is removed by CartItemUID; the first SaveChanges
                                // here also writes the order, its items and the stock changes
                                // tracked above.
                                foreach (var ShoppingCartItemEntity in Result.ToList())
                                {
                                    //Delete ShoppingCarTItem
                                    var ShoppingCartItem = entities.ShoppingCartItems.Where(x => x.Id == ShoppingCartItemEntity.CartItemUID).FirstOrDefault();
                                    entities.ShoppingCartItems.Remove(ShoppingCartItem);
                                    entities.SaveChanges();
                                }

                                // Mails and purchase tracking run only when this save does not
                                // return -1; either way the redirect ends the response.
                                if (entities.SaveChanges() != -1)
                                {
                                    Order_BL.SendOrderMail(entities, Order);
                                    Order_BL.SendOrderConfirmationMail(entities, Order);
                                    int OrderId = Order.OrderUID;
                                    var NewOrder = entities.Orders.Where(f => f.OrderUID == OrderId).FirstOrDefault();

                                Marketing_BL.Purchase_Track(Order.OrderUID, Order.OrderTotal);
                                // The success page gets a fixed message and a return URL pointing
                                // at OrderDetails with OrderGuidInt as OrderCustID.
                                Response.Redirect("/Language/En/Customers/PaymentMessage?msg=Congratulation, your payment has been successfully processed!&url=/Language/En/Customers/OrderDetails.aspx?OrderCustID=" + Order.OrderGuidInt + "&n=1");

                                }
                                else
                                {
                                    // A save returning -1 sends the user to MyAccount without
                                    // mails or tracking.
                                    Response.Redirect("/Language/En/Customers/MyAccount");
                                }
                            }

                            else
                            {
                                // An empty cart at this point sends the user to MyAccount without
                                // creating an order.
                                Response.Redirect("/Language/En/Customers/MyAccount");
                            }


                            string strOrderSummary = "";
                            foreach (var ShoppingCartItemEntity in Result.ToList())
                            {
                                var productEntity = entities.Products.Join(entities.ProductLanguages, p => p.Id, x => x.ProductID, (p, x) => new { p, x }).Where(p => p.p.Id == ShoppingCartItemEntity.ProductId).Select(p => p.p).FirstOrDefault();
                                int? existingQuantity = productEntity.StockQuantity;
                                int? newQuantity = ShoppingCartItemEntity.Quantity;

                                productEntity.StockQuantity = existingQuantity - newQuantity;

                                strOrderSummary = strOrderSummary + newQuantity + " - " + ShoppingCartItemEntity.productName + System.Environment.NewLine;

                                strFullOrder += "Item num : " + (Result.Count() + 1) + " in Shopping Cart";
                                strproductID = Convert.ToString(ShoppingCartItemEntity.ProductId);
                                
                                strFullOrder += " Product ID :  " + ShoppingCartItemEntity.productName;
                                strFullOrder += " Quantity  :  " + ShoppingCartItemEntity.Quantity + " Then";

                                var attributeList =
                                    JsonConvert.DeserializeObject<List<ShoppingCartItemAttributes>>(
                                        ShoppingCartItemEntity.AttributesJSON);

                                foreach (var attr in
                                    attributeList)
                                {
                                    strFullOrder += "<Span>" + attr.attributeName + "  : <strong> " +
                                                    attr.freeTextValue + "</strong> </span> </br>";
                                }

                                strFullOrder += "<hr> <div style='height:50px;'></div>";
                            }

                            entities.SaveChanges();

                        }
                    }
                }
                else if (BelvaNorFrontContext.UserFrontProfile != null)
                {
                    // Same address and order steps as the guest branch, keyed by the signed-in
                    // user's Id, with no customer record updated.
                    int AddressID = 0;

                    using (BGEntities entities = new BGEntities())
                    {
                        // An empty HF_Address_Id means a new address and a primary link to the
                        // user are inserted; otherwise the prefilled one is updated.
                        if (HF_Address_Id.Value == "")
                        {
                            var address = new Address();
                            address.FirstName = fnametxt.Text;
                            address.LastName = lnametxt.Text;
                            address.Email = emailtxt.Text;
                            address.Company = companytxt.Text;
                            address.CountryId = Convert.ToInt32(DdlCountry.SelectedValue);
                            if (!String.IsNullOrEmpty(DdlState.SelectedValue))
                            {
                                address.StateProvinceId = Convert.ToInt32(DdlState.SelectedValue);
                            }

                            address.City = citytxt.Text;
                            address.Address1 = addresstxt.Text;
                            address.ZipPostalCode = zipcodetxt.Text;
                            address.PhoneNumber = mobiletxt.Text;
                            address.FaxNumber = "";
                            address.CreatedOnUtc = DateTime.UtcNow;
                            address.VatNumber = TxtVatNumber.Text;
                            entities.Addresses.Add(address);

                            var map = new CustomerAddress();
                            map.Customer_Id = BelvaNorFrontContext.UserFrontProfile.UserEntity.Id;
                            map.Address_Id = address.Id;
                            map.AddDate = DateTime.UtcNow;
                            map.IsPrimary = true;
                            entities.CustomerAddresses.Add(map);

                            // The saved Address's Id goes into HF_Address_Id so a repeated submit
                            // updates rather than inserts.
                            if (entities.SaveChanges() != -1)
                            {
                                HF_Address_Id.Value = Convert.ToString(address.Id);
                                AddressID = Convert.ToInt32(HF_Address_Id.Value);
                            }
                        }
                        else
                        {
                            AddressID = Convert.ToInt32(HF_Address_Id.Value);
                            // The address must be linked to this user under the prefilled address
                            // id.
                            var customerAddress = entities.CustomerAddresses.Where(x => x.Customer_Id == BelvaNorFrontContext.UserFrontProfile.UserEntity.Id && x.Address_Id == AddressID).FirstOrDefault();
                            customerAddress.Address.FirstName = fnametxt.Text;
                            customerAddress.Address.LastName = lnametxt.Text;
                            customerAddress.Address.Email = emailtxt.Text;
                            customerAddress.Address.Company = companytxt.Text;
                            customerAddress.Address.CountryId = Convert.ToInt32(DdlCountry.SelectedValue);
                            if (!String.IsNullOrEmpty(DdlState.SelectedValue))
                            {
                                customerAddress.Address.StateProvinceId = Convert.ToInt32(DdlState.SelectedValue);
                            }

                            customerAddress.Address.City = citytxt.Text;
                            customerAddress.Address.Address1 = addresstxt.Text;
                            customerAddress.Address.ZipPostalCode = zipcodetxt.Text;
                            customerAddress.Address.PhoneNumber = mobiletxt.Text;
                            customerAddress.Address.FaxNumber = "";
                            customerAddress.Address.VatNumber = TxtVatNumber.Text;
                            customerAddress.IsPrimary = true;

                            entities.SaveChanges();
                        }
                        if (AddressID > 0)
                        {
                            var NewOrderGuid = Guid.NewGuid();
                            // Cart and item count are refreshed before Calc so the shipping stored
                            // on the order matches this cart.
                            List<C_Customer_ShoppingCartItem> Result = ShoppingCart_BL.GetShoppingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, (int)Utility.ShoppingCartTypes.ShoppingCart, 2);
                            HF_ProductsCount.Value = Result.Sum(x => x.Quantity).ToString();
                            Calc();
                            Total = Totallbl.Text;

                            var Order = new Order();
                            var discount = new DiscountAtOrder(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, new List<string>()).CalculateDiscount();
                            if (Result.Count() > 0)
                            {
                                var totalWithDiscuont = "";
                                // Same total priority as the guest branch: order discount, then
                                // coupon total, then the plain sum.
                                if (discount != null)
                                {
                                    totalWithDiscuont = discount.priceAfterDiscount.ToString();
                                }
                                else if (HF_DiscountPercentage.Value != "")
                                {
                                    totalWithDiscuont = HF_DiscountPercentage.Value;
                                }
                                else
                                {
                                    totalWithDiscuont = Result.Sum(x => x.Quantity * x.Price).ToString();
                                }


                                decimal TotalWithDiscoun = Convert.ToDecimal(totalWithDiscuont);

                                // Billing and shipping both use the user's first linked address.
                                var customerAddress = entities.CustomerAddresses.Where(x => x.Customer_Id == BelvaNorFrontContext.UserFrontProfile.UserEntity.Id).FirstOrDefault();

                                Order.BillingAddressId = customerAddress.Address_Id;
                                Order.CreatedOnUtc = DateTime.UtcNow;
                                Order.CustomerCurrencyCode = GeneralUtilities.AppSettings("currency");
                                Order.CustomerId = BelvaNorFrontContext.UserFrontProfile.UserEntity.Id;
                                Order.CustomerLanguageId = 1; //(1=en ;)
                                Order.Deleted = false;
        

                                Order.OrderDiscount = (decimal)0.0000;
                                Order.OrderGuid = NewOrderGuid;
                                Order.OrderGuidInt = GeneralUtilities.GetGuidToUInt32(NewOrderGuid);
                                Order.OrderStatusId = 1;//(1 = pending ))
                                Order.OrderSubtotalExclTax = Result.Sum(x => x.Quantity * x.Price);
                                Order.OrderTotal = TotalWithDiscoun;
                                Order.PaymentStatusId = 1;
                
                                Order.ShippingAddressId = customerAddress.Address_Id;
                                Order.ShippingStatusId = 1;
                                Order.ShippingProviderID = 1;
                                Order.OrderShippingExclTax = Convert.ToDecimal(HF_shiphdnolddd.Value);
                                Order.StoreId = 1;
                                if (discount != null)
                                {
                                    Order.OrderSubtotalExclTax = discount.priceBeforeDiscount;
                                    Order.OrderSubTotalDiscountExclTax = discount.priceAfterDiscount;
                                    Order.OrderDiscount = discount.discountValue;
                                }


                                entities.Orders.Add(Order);
                                // Stock is reduced and an OrderItem with the line total and unit
                                // price is added for each cart row.
                                foreach (var ShoppingCartItemEntity in Result.ToList())
                                {
                                    var productEntity = entities.Products.Where(p => p.Id == ShoppingCartItemEntity.ProductId).FirstOrDefault();
                                    int? existingQuantity = productEntity.StockQuantity;
                                    int? newQuantity = ShoppingCartItemEntity.Quantity;
                                    productEntity.StockQuantity = existingQuantity - newQuantity;

                                    var OrderItem = new OrderItem();
                                    OrderItem.OrderId = Order.OrderUID;
                                    OrderItem.ProductId = ShoppingCartItemEntity.ProductId;
                                    OrderItem.AttributesXml = ShoppingCartItemEntity.AttributesJSON;
                                    OrderItem.OrderItemGuid = Guid.NewGuid();
                                    OrderItem.PriceExclTax = ShoppingCartItemEntity.Quantity * ShoppingCartItemEntity.Price;
                                    OrderItem.Quantity = ShoppingCartItemEntity.Quantity;
                                    OrderItem.UnitPriceExclTax = ShoppingCartItemEntity.Price;
                                    entities.OrderItems.Add(OrderItem);
                                }

                                // Removing the rows and saving here also writes the order, items
                                // and stock changes tracked above.
                                foreach (var ShoppingCartItemEntity in Result.ToList())
                                {
                                    //Delete ShoppingCarTItem
                                    var ShoppingCartItem = entities.ShoppingCartItems.Where(x => x.Id == ShoppingCartItemEntity.CartItemUID).FirstOrDefault();
                                    entities.ShoppingCartItems.Remove(ShoppingCartItem);
                                    entities.SaveChanges();
                                }

                                // Mails, tracking and the success redirect happen only when the
                                // save does not return -1.
                                if (entities.SaveChanges() != -1)
                                {
                                    Order_BL.SendOrderMail(entities, Order);
                                    Order_BL.SendOrderConfirmationMail(entities, Order);
                                    int OrderId = Order.OrderUID;
                                    var NewOrder = entities.Orders.Where(f => f.OrderUID == OrderId).FirstOrDefault();

                                    Marketing_BL.Purchase_Track(Order.OrderUID, Order.OrderTotal);
                                    Response.Redirect("/Language/En/Customers/PaymentMessage?msg=Congratulation, your payment has been successfully processed!&url=/Language/En/Customers/OrderDetails.aspx?OrderCustID=" + Order.OrderGuidInt + "&n=1");

                                }
                                else
                                {
                                    Response.Redirect("/Language/En/Customers/MyAccount");
                                }
                            }

                            else
                            {
                                Response.Redirect("/Language/En/Customers/MyAccount");
                            }


                            string strOrderSummary = "";
                            foreach (var ShoppingCartItemEntity in Result.ToList())
                            {
                                var productEntity = entities.Products.Join(entities.ProductLanguages, p => p.Id, x => x.ProductID, (p, x) => new { p, x }).Where(p => p.p.Id == ShoppingCartItemEntity.ProductId).Select(p => p.p).FirstOrDefault();
                                int? existingQuantity = productEntity.StockQuantity;
                                int? newQuantity = ShoppingCartItemEntity.Quantity;

                                productEntity.StockQuantity = existingQuantity - newQuantity;
                                strOrderSummary = strOrderSummary + newQuantity + " - " + ShoppingCartItemEntity.productName + System.Environment.NewLine;

                                strFullOrder += "Item num : " + (Result.Count() + 1) + " in Shopping Cart";
                                strproductID = Convert.ToString(ShoppingCartItemEntity.ProductId);
                                strFullOrder += " Product ID :  " + ShoppingCartItemEntity.productName;
                                strFullOrder += " Quantity  :  " + ShoppingCartItemEntity.Quantity + " Then";

                                var attributeList =
                                    JsonConvert.DeserializeObject<List<ShoppingCartItemAttributes>>(
                                        ShoppingCartItemEntity.AttributesJSON);

                                foreach (var attr in
                                    attributeList)
                                {
                                    strFullOrder += "<Span>" + attr.attributeName + "  : <strong> " +
                                                    attr.freeTextValue + "</strong> </span> </br>";
                                }

                                strFullOrder += "<hr> <div style='height:50px;'></div>";
                            }

                            entities.SaveChanges();

                        }

                    }

                }
                else
                {
                    // With neither a guest cookie nor a signed-in profile, submitting logs the
                    // visitor out.
                    Response.Redirect("/Language/En/Customers/Logout");
                }
            }
        }

        /// <summary>
        /// Prices the cart with the coupon in TxtCoupon and shows the result in the labels; it also
        /// runs from Btn_Save_Click. The Discount must be active with UtcNow between StartDate and
        /// EndDate; SingleOrDefault throws InvalidOperationException if more than one row matches.
        /// </summary>
        protected void Btn_ApplyCoupon_Click(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {
                var cookie = Request.Cookies["LoginAsGuest"];
                string discountCouponCode = TxtCoupon.Text;
                var getDiscount = db.Discounts.Where(x => x.CouponCode == discountCouponCode && x.Active == true
                && x.StartDate <= DateTime.UtcNow && x.EndDate >= DateTime.UtcNow).SingleOrDefault();
                if (getDiscount != null)
                {
                    int DiscountId = getDiscount.DiscountUID;
                    List<C_Customer_ShoppingCartItem> Result = new List<C_Customer_ShoppingCartItem>();
                    // The guest cookie is used when it carries GuestID; otherwise the signed-in
                    // profile is read and must be present.
                    if (cookie != null && cookie["GuestID"] != null)
                    {
                        Result = ShoppingCart_BL.GetShoppingCart(Convert.ToInt32(cookie["GuestID"]), (int)Utility.ShoppingCartTypes.ShoppingCart, 2);
                    }
                    else
                    {
                        int CustomerId = BelvaNorFrontContext.UserFrontProfile.UserEntity.Id;
                        Result = ShoppingCart_BL.GetShoppingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, (int)Utility.ShoppingCartTypes.ShoppingCart, 2);
                    }

                    // The subtotal label shows the undiscounted sum of Quantity×Price.
                    SubTotalLbl.Text = Result.Sum(x => x.Quantity * x.Price).ToString();

                    var SubTotalString = Result.Sum(x => x.Quantity * x.Price).ToString();
                    var SubTotal = Convert.ToDouble(SubTotalString);
                    var Discount = 0.0;
                    var Amount = 0.0;
                    var TotalCalc = 0.0;

                    // A non-zero DiscountAmount takes precedence; the percentage branch runs only
                    // when the amount is zero.
                    if (getDiscount.DiscountAmount != 0)
                    {
                        var ListId = db.Discount_AppliedToProducts.Where(d => d.Discount_Id == DiscountId).Select(d => d.Product_Id).ToList();
                        foreach (var products in Result)
                        {
                            foreach (var item in ListId)
                            {
                                if (ListId.Contains(products.ProductId))
                                {
                                    // When a cart product is on the discount's product list, the
                                    // fixed amount is subtracted from the whole cart subtotal:
                                    // subtotal 50 and amount 8 give 42, stored in
                                    // HF_DiscountPercentage.
                                    Discount = Convert.ToDouble(getDiscount.DiscountAmount);
                                    Amount = SubTotal - Discount;
                                    HF_DiscountPercentage.Value = Convert.ToString(Amount);
                                    TotalCalc = Amount;
                                }
                                else
                                {
                                    TotalCalc += Convert.ToDouble(products.Price);
                                }
                            }
                        }

                        // The format "00" shows at least two integer digits with no decimals, so
                        // an amount of 5 appears as 05.
                        DiscountLbl.Text = string.Format("{0:00}", getDiscount.DiscountAmount);
                    }
                    else if (getDiscount.DiscountPercentage != 0)
                    {
                        var ListId = db.Discount_AppliedToProducts.Where(d => d.Discount_Id == DiscountId).Select(d => d.Product_Id).ToList();

                        foreach (var products in Result)
                        {
                            if (ListId.Contains(products.ProductId))

                            {
                                Discount = Convert.ToDouble(getDiscount.DiscountPercentage);
                                // Matching rows get the percentage off their line total: 2×10 at
                                // 15% gives 20 − 3 = 17; rows not on the list add their unit
                                // Price.
                                Amount = Convert.ToDouble(products.Price * products.Quantity - ((Convert.ToDecimal(Discount) / 100) * (products.Price * products.Quantity)));
                                TotalCalc += Amount;
                            }
                            else
                            {
                                TotalCalc += Convert.ToDouble(products.Price);
                            }
                        }

                        DiscountLbl.Text = string.Format("{0:00}", getDiscount.DiscountPercentage);
                        // HF_DiscountPercentage holds the coupon total, not a percentage;
                        // Btn_Save_Click uses it as OrderTotal when no order-level discount
                        // exists.
                        HF_DiscountPercentage.Value = Convert.ToString(TotalCalc);
                    }
                    // Totallbl now shows the coupon total without shipping until Calc runs again.
                    Total = Convert.ToString(TotalCalc);

                    Totallbl.Text = Total;
                    Pnl_CouponCodeWrong.Visible = false;

                    Pnl_CouponCodeSucess.Visible = true;
                }
                else
                {
                    // An unknown, inactive or expired code only shows the error panel;
                    // HF_DiscountPercentage and the labels are left as they were.
                    Pnl_CouponCodeWrong.Visible = true;

                    Pnl_CouponCodeSucess.Visible = false;
                }
            }

        }
    }
}
