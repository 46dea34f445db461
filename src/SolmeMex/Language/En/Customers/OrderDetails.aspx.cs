/*
 * Shows the details of one order, chosen by the OrderCustID query value, when a customer first
 * opens the page. Page_Load checks the query string, shows Panel_New only when an "n" value is
 * present, and then calls binddata. binddata loads the order through Entity Framework, fills the
 * address and summary labels, and binds the order items to Repeater_Items. getPrice and getPath
 * format a line price and a thumbnail path. SubTotal and Total are protected strings filled during
 * binding.
 */
using BelvaNor_Lib;
using BelvaNor_Lib.EF;
using System;
using System.Web;
using System.Linq;
using System.Web.UI;

namespace SolmeMex.Language.En.Customers
{
    public partial class OrderDetails : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The order is bound only on the first request, not on postbacks.
            if (!IsPostBack)
            {

                if (!string.IsNullOrEmpty(Request.QueryString["OrderCustID"]))
                {
                    // Only the presence of a non-empty "n" value matters; its content is never
                    // read.
                    if (string.IsNullOrEmpty(Request.QueryString["n"]))
                    {
                        Panel_New.Visible = false;
                    }
                    else
                    {
                        Panel_New.Visible = true;
                    }
                    binddata();
                }
                else
                {
                    // Without an order id the user is sent back to the account page.
                    Response.Redirect("/Language/En/Customers/MyAccount");
                }
            }
        }

        string ProductName;
        string strLanguage;
        protected string SubTotal;
        protected string Total;
        public string getPrice(decimal price, decimal Disc, Int32 Quantity = 1)
        {
            // A nonzero Disc replaces the price rather than being subtracted from it: price 10,
            // Disc 8, Quantity 3 gives "24", while Disc 0 gives "30".
            if (Disc != 0)
            {
                return Convert.ToString(Disc * Quantity);
            }
            else
            {
                return Convert.ToString(price * Quantity);
            }
        }
        public string getPath(string strPath)
        {
            // Only the empty string selects the placeholder image; a null path is not equal to ""
            // and is appended to the configured thumbnail prefix.
            if (strPath != "")
            {
                return System.Configuration.ConfigurationManager.AppSettings["ProductCatalogue_ProductsImagesThumb"] + strPath;
            }
            else
            {
                return "/images/no_photo.jpg";

            }
        }

       
        public void binddata()
        {
            using (BGEntities db = new BGEntities())
            {
                
                 
                string strcustID = Request.QueryString["OrderCustID"];
                // Matches the query value against OrderGuidInt and takes the first matching order.
                var order = db.Orders.Where(x => x.OrderGuidInt == strcustID).FirstOrDefault();
                if (order == null)
                {
                    Response.Redirect("/Language/En/Customers/MyAccount");
                    // The return keeps the field reads below from running on a null order.
                    return;
                }
                
                namelbl.Text = order.Address.FirstName + " " + order.Address.LastName;
                emaillbl.Text = order.Address.Email;
                companylbl.Text = order.Address.Company;
                citylbl.Text = order.Address.City;
                addresslbl.Text = order.Address.Address1;
                // StateProvince may be null, in which case statelbl is left unchanged; Country is
                // read without such a check.
                if (order.Address.StateProvince != null)
                {
                    statelbl.Text = order.Address.StateProvince.Name;
                }
                countrylbl.Text = order.Address.Country.Name;
                mobilelbl.Text = order.Address.PhoneNumber;
                faxlbl.Text = order.Address.FaxNumber;
                zipcodelbl.Text = order.Address.ZipPostalCode;
                LblVatNumber.Text = order.Address.VatNumber;
                orderidlbl.Text = order.OrderUID.ToString();
                // Shows the UTC creation time shifted by a fixed two hours, so 10:00 UTC displays
                // as 12:00:00.
                lblDate.Text = order.CreatedOnUtc.AddHours(2).ToString("dddd, dd MMMM yyyy HH:mm:ss");
                // The amount and the configured currency string are joined with no separator.
                totallbl.Text = order.OrderTotal.ToString() + Common.GeneralUtilities.AppSettings("currency");
                // When the order has no items, the repeater is not bound and SubTotal and Total
                // stay null.
                if ((from x in order.OrderItems select x).ToList().Count != 0)
                {
                    Repeater_Items.DataSource = from x in order.OrderItems
                                                select new
                                                {
                                                    AttributesXml=x.AttributesXml,
                                                  x.Id,
                                                    Product = x.Product,
                                                    ProductName = x.Product.ProductLanguages.Select(n => n.ProductName).FirstOrDefault(),
                                                    x.ProductId,
                                                    PhotoName = x.Product.ProductPictures.Select(s => s.PhotoName).FirstOrDefault(),
                                                    x.Quantity,
                                                    x.Product.Price,
                                                };
                    Repeater_Items.DataBind();
                    SubTotal = order.OrderSubtotalExclTax.ToString() + Common.GeneralUtilities.AppSettings("currency");
                    Total = order.OrderTotal.ToString() + Common.GeneralUtilities.AppSettings("currency");

                }
            }
        }
    }
}
