/*
 * Shows one order, chosen by the OrderID query value, for review in the admin area, and lets it be
 * deleted. On first load Page_Load hands control to binddata, which loads the order through an
 * entity context and fills the address labels and the item repeater. When a SendMail query value
 * is present, binddata also sends an admin notice and then a customer confirmation. Both mails
 * read an HTML template from disk, replace its @@...@@ placeholders, and embed the item table that
 * GetProductHTML builds from the same context. The mailTo, mailFrom and mailSubject fields are
 * shared by both senders and end up holding the last mail's values.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NorsaLor.Admins.Modules.Sales
{
    public partial class OrderAddEdit : System.Web.UI.Page
    {
        private string ProductName;
        private string strLanguage;

        /// <summary>
        /// Set by binddata only when the order has items; otherwise they stay null. Total is the
        /// order total alone, without shipping, unlike totallbl.
        /// </summary>
        protected string SubTotal;
        protected string Total;

        public string mailTo;
        public string mailFrom;
        public string mailSubject;

        public string editSection;
        protected void Page_Load(object sender, EventArgs e)
        {

            // Binding runs only on the first request, so postbacks such as the delete button keep
            // the controls' state. A missing OrderID sends the user back to the list.
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["OrderID"]))
                {

                    binddata();
                }
                else
                {
                    Response.Redirect("OrderList");
                }
            }
        }

        /// <summary>
        /// A non-zero Disc replaces the price rather than being subtracted from it: price 50, Disc
        /// 40, Quantity 3 gives "120"; with Disc 0 it gives "150".
        /// </summary>
        public string getPrice(decimal price, decimal Disc, int Quantity = 1)
        {
            if (Disc != 0)
                return Convert.ToString(Disc * Quantity);
            else
                return Convert.ToString(price * Quantity);
        }

        /// <summary>
        /// Only the empty string gets the placeholder image; a null path is joined to the
        /// configured thumbnail prefix, which yields the prefix alone.
        /// </summary>
        public string getPath(string strPath)
        {
            if (strPath != "")
            {
                return ConfigurationManager.AppSettings["ProductCatalogue_ProductsImagesThumb"] + strPath;
            }
            else
                return "/images/no_photo.jpg";
        }

        public void binddata()
        {
            string[] parcedRefferer = Request.Url.ToString().Split('/');


            using (BGEntities db = new BGEntities())
            {
                // Convert.ToInt32 throws FormatException when OrderID is not numeric.
                int order_id = Convert.ToInt32(Request.QueryString["OrderID"]);

                Order Order = db.Orders.Where(x => x.OrderUID == order_id).FirstOrDefault();
                // Response.Redirect with one argument ends the response, so the lines below never
                // run with a null order.
                if (Order == null)
                {
                    Response.Redirect("OrderList");
                }

                // Every load that carries SendMail sends both mails again, the admin notice first
                // and then the customer confirmation, both using this context.
                if (!string.IsNullOrEmpty(Request.QueryString["SendMail"]))
                {
                    Mail(db, Order);

                    ConfirmationMail(db, Order);
                }



                namelbl.Text = HttpUtility.HtmlEncode(Order.Address.FirstName + " " + Order.Address.LastName);
                emaillbl.Text = HttpUtility.HtmlEncode(Order.Address.Email);
                companylbl.Text = HttpUtility.HtmlEncode(Order.Address.Company);
                citylbl.Text = HttpUtility.HtmlEncode(Order.Address.City);
                addresslbl.Text = HttpUtility.HtmlEncode(Order.Address.Address1);
                // Without a state the label keeps whatever text the page markup gives it.
                if (Order.Address.StateProvince != null)
                {
                    statelbl.Text = HttpUtility.HtmlEncode(Order.Address.StateProvince.Name);
                }

                countrylbl.Text = HttpUtility.HtmlEncode(Order.Address.Country.Name);
                mobilelbl.Text = HttpUtility.HtmlEncode(Order.Address.PhoneNumber);
                faxlbl.Text = HttpUtility.HtmlEncode(Order.Address.FaxNumber);
                zipcodelbl.Text = HttpUtility.HtmlEncode(Order.Address.ZipPostalCode);
                LblVatNumber.Text = HttpUtility.HtmlEncode(Order.Address.VatNumber);
                // Both false and null give "Not Paid".
                LblResult.Text = Order.IsPaid == true ? "Paid" : "Not Paid";




                orderidlbl.Text = Order.OrderGuidInt;
                lblDate.Text = Order.CreatedOnUtc.ToString("MM/dd/yyyy HH:mm:ss");
                // The header total adds shipping to the order total: OrderTotal 100 and
                // OrderShippingExclTax 15 show "115" followed by the configured currency text.
                totallbl.Text = (Order.OrderTotal + Order.OrderShippingExclTax).ToString() + Common.GeneralUtilities.AppSettings("currency");


                // The payment panel shows only when the order has at least one payment
                // transaction.
                if (Order.PaymentTransactions.Count > 0)
                {


                    if (Order.PaymentTransactions.LastOrDefault() != null)
                    {
                        PanelPatment.Visible = true;


                    }

                }


                if (Order.OrderItems.Count() != 0)
                {

                    // Each row takes the first product name and first picture in whatever order
                    // the collections come back, and productPrice is the product's current
                    // catalogue price, not the unit price stored on the order item.
                    Repeater_Items.DataSource = Order.OrderItems
                       .Select(x => new
                       {
                           x.AttributesXml,
                           x.Id,
                           x.Product,
                           x.ProductId,
                           productName = x.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                           productMedia = x.Product.ProductPictures.Select(s => s.PhotoName).FirstOrDefault(),
                           x.Quantity,
                           productPrice = x.Product.Price,

                       });

                    Repeater_Items.DataBind();

                    SubTotal = Order.OrderSubtotalExclTax.ToString() + Common.GeneralUtilities.AppSettings("currency");

                    Total = Order.OrderTotal.ToString() + Common.GeneralUtilities.AppSettings("currency");
                }
            }
        }
        /// <summary>
        /// Nothing happens when the order no longer exists, and the page then stays where it is.
        /// </summary>
        protected void Btn_Delete_Click1(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["OrderID"]))
            {
                int UID = Convert.ToInt32(Request.QueryString["OrderID"]);

                using (BGEntities db = new BGEntities())
                {
                    Order Order = db.Orders.Where(x => x.OrderUID == UID).FirstOrDefault();

                    if (Order != null)
                    {

                        // The items are marked for removal together with the order, so the single
                        // SaveChanges below writes both deletions.
                        db.OrderItems.RemoveRange(Order.OrderItems);

                        db.Orders.Remove(Order);
                        int check = db.SaveChanges();
                        // SaveChanges returns the number of entries written; the list is shown
                        // again only after that call returns.
                        if (check != -1)
                        {
                            Response.Redirect("OrderList");
                        }
                    }
                }
            }
        }




        #region Mail Sent

        /// <summary>
        /// Builds the admin notice; both sender and recipient come from the Sender setting, so the
        /// message goes to the shop's own address.
        /// </summary>
        private void Mail(BGEntities dbcontext, Order OrderEntity)
        {

            #region mail

            mailTo = Common.GeneralUtilities.AppSettings("Sender");
            mailFrom = Common.GeneralUtilities.AppSettings("Sender");
            mailSubject = Common.GeneralUtilities.AppSettings("ProjectName") + " -  New order #" + OrderEntity.OrderGuidInt + " placed";

            // The template is read from disk on every call, and a missing file throws before
            // anything is sent.
            string messageBody =
                 System.IO.File.ReadAllText(
                        Server.MapPath("/Admins/MailTemplates/OrderMail.aspx"));

            messageBody = messageBody.Replace("@@ServerName@@", Request.ServerVariables["Server_Name"]);
            messageBody = messageBody.Replace("@@ProjectName@@", Common.GeneralUtilities.AppSettings("ProjectName"));
            messageBody = messageBody.Replace("@@OrderID@@", OrderEntity.OrderUID.ToString());

            // Customer and address values are HTML-encoded before insertion, while server name and
            // project name go in as they are.
            messageBody = messageBody.Replace("@@FirstName@@", HttpUtility.HtmlEncode(OrderEntity.Customer.FirstName));
            messageBody = messageBody.Replace("@@LastName@@", HttpUtility.HtmlEncode(OrderEntity.Customer.LastName));
            messageBody = messageBody.Replace("@@Email@@", HttpUtility.HtmlEncode(OrderEntity.Customer.Email));
            messageBody = messageBody.Replace("@@Country@@", HttpUtility.HtmlEncode(OrderEntity.Address.Country.Name));
            messageBody = messageBody.Replace("@@City@@", HttpUtility.HtmlEncode(OrderEntity.Address.City));
            messageBody = messageBody.Replace("@@Address@@", HttpUtility.HtmlEncode(OrderEntity.Address.Address1));
            messageBody = messageBody.Replace("@@Mobile@@", HttpUtility.HtmlEncode(OrderEntity.Address.PhoneNumber));
            messageBody = messageBody.Replace("@@VatNumber@@", HttpUtility.HtmlEncode(OrderEntity.Address.VatNumber));


            #endregion

            #region Message Fillings in

            string ProductsDetails = GetProductHTML(dbcontext, OrderEntity);


            messageBody = messageBody.Replace("@@OrderDetails@@", ProductsDetails);
            // The stamp is the moment of sending, UTC shifted by two hours, not the order's
            // creation time.
            messageBody = messageBody.Replace("@@Date@@", Convert.ToString(DateTime.UtcNow.AddHours(2)));

            #endregion


            #region Send Mail



            // Port and the two flags are parsed from settings on each send, and Convert throws if
            // a value is missing or malformed.
            Common.SendMail.SendSMTPEmail_English(mailFrom, mailTo, mailSubject, messageBody,
                Common.GeneralUtilities.AppSettings("SMTP"), Common.GeneralUtilities.AppSettings("MailUsername"),
                Common.GeneralUtilities.AppSettings("MailPassword"), Convert.ToInt32(Common.GeneralUtilities.AppSettings("OutPort")),
                Common.GeneralUtilities.AppSettings("Domain"), Convert.ToBoolean(Common.GeneralUtilities.AppSettings("EnabelSsl")), Convert.ToBoolean(Common.GeneralUtilities.AppSettings("UseDefaultCredentials")), "");

            #endregion

        }
        /// <summary>
        /// Builds the customer copy, sent to the customer's own email with the Sender setting as
        /// the from address and a shorter template that only fills the first name.
        /// </summary>
        private void ConfirmationMail(BGEntities dbcontext, Order OrderEntity)
        {
            #region mail

            mailTo = OrderEntity.Customer.Email;
            mailFrom = Common.GeneralUtilities.AppSettings("Sender");
            mailSubject = Common.GeneralUtilities.AppSettings("ProjectName") + " - order #" + OrderEntity.OrderGuidInt + " placed";

            string messageBody =
                 System.IO.File.ReadAllText(
                        Server.MapPath("/Admins/MailTemplates/OrderMailConfirmation.aspx"));

            messageBody = messageBody.Replace("@@ServerName@@", Request.ServerVariables["Server_Name"]);
            messageBody = messageBody.Replace("@@OrderID@@", OrderEntity.OrderUID.ToString());
            messageBody = messageBody.Replace("@@ProjectName@@", Common.GeneralUtilities.AppSettings("ProjectName"));

            messageBody = messageBody.Replace("@@Name@@", HttpUtility.HtmlEncode(OrderEntity.Customer.FirstName));

            #endregion
            #region Message Fillings in

            string ProductsDetails = GetProductHTML(dbcontext, OrderEntity);


            messageBody = messageBody.Replace("@@OrderDetails@@", ProductsDetails);

            #endregion


            #region Send Mail



            Common.SendMail.SendSMTPEmail_English(mailFrom, mailTo, mailSubject, messageBody,
                Common.GeneralUtilities.AppSettings("SMTP"), Common.GeneralUtilities.AppSettings("MailUsername"),
                Common.GeneralUtilities.AppSettings("MailPassword"), Convert.ToInt32(Common.GeneralUtilities.AppSettings("OutPort")),
                Common.GeneralUtilities.AppSettings("Domain"), Convert.ToBoolean(Common.GeneralUtilities.AppSettings("EnabelSsl")), Convert.ToBoolean(Common.GeneralUtilities.AppSettings("UseDefaultCredentials")), "");

            #endregion

        }


        /// <summary>
        /// Returns an HTML table of the order's items plus subtotal, shipping, payment and total
        /// rows, used by both mails.
        /// </summary>
        private string GetProductHTML(BGEntities dbcontext, Order OrderEntity)
        {
            string messageBody = "";

            string ProductsImageFolder = "http://" + Request.ServerVariables["Server_Name"] + "/" + Common.GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/";

            // Items are matched by OrderId against OrderUID, and the picture is the first by
            // PhotoOrderBy, which can differ from the one the repeater shows.
            var ProductItems = dbcontext.OrderItems.
                Where(_orderItems => _orderItems.OrderId == OrderEntity.OrderUID).
                Select(_orderItems => new
                {

                    OrderItemID = _orderItems.Id,
                    UnitPrice = _orderItems.UnitPriceExclTax,
                    _orderItems.Quantity,

                    productMedia = _orderItems.Product.ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(s => s.PhotoName).FirstOrDefault(),

                    productName = _orderItems.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                    ProductId = _orderItems.ProductId,
                    Order = _orderItems.Order

                }).ToList();

            string currency = "";

            // totalPaymentPrice is never changed, so the payment fees row always shows zero.
            decimal totalPrice = 0;
            decimal totalShippmntPrice = 0;
            decimal totalPaymentPrice = 0;
            decimal totalOrderPrice = 0;

            messageBody = messageBody + " <table style='width: 100%;border: 1px solid #ccc;margin: 0;padding: 0; table-layout: fixed;'><thead><tr style='background: #f8f8f8;border: 1px solid #ddd;'><th style='width: 80px'>photo</th><th style='width: 300px'>Product Name</th><th style='width: 100px'>Price</th><th style='width: 80px'>Quantity</th><th style='width: 80px'>Total</th></tr></thead><tbody>";


            for (int i = 0; i <= ProductItems.Count - 1; i++)
            {


                var item = ProductItems[i];

                // Two units at 10 give an itemTotal of 20; adding a single item at 5 brings
                // totalPrice, the subtotal row, to 25.
                decimal itemTotal = item.UnitPrice * item.Quantity;

                totalPrice = totalPrice + itemTotal;

                messageBody = messageBody +
                    "<tr><td><img height='80' alt='"+ item.productName+ "' src='" + ProductsImageFolder + item.ProductId + "/" + item.productMedia + "' /></td>"
                    + "<td><b>" + item.productName + "</b></td>"
                    + "<td>" + Common.GeneralUtilities.CurrencyReplacer(String.Format("{0:c}", item.UnitPrice)) + " " + item.Order.CustomerCurrencyCode + "</td>"
                    + "<td>" + Convert.ToString(item.Quantity) + "</td>"
                    + "<td>" + Common.GeneralUtilities.CurrencyReplacer(String.Format("{0:c}", itemTotal)) + " " + item.Order.CustomerCurrencyCode + "</td></tr>";


                // The currency code of the first item labels the footer rows; with no items it
                // stays empty.
                if (currency == "")
                    currency = item.Order.CustomerCurrencyCode;

                // All items belong to the same order, so the maximum ends as that order's
                // OrderTotal, or 0 when there are no items.
                if (item.Order.OrderTotal > totalOrderPrice)
                    totalOrderPrice = item.Order.OrderTotal;

                totalShippmntPrice = item.Order.OrderShippingExclTax;

            }
            messageBody = messageBody + "</tbody><tfoot>";
            messageBody = messageBody + "<tr style='background: #f8f8f8;border: 1px solid #ddd;'><td colspan='4' class='text-align-right'> Sub total</td><td class='text-align-center'>" + Common.GeneralUtilities.CurrencyReplacer(String.Format("{0:c}", totalPrice)) + " " + currency + "<br/></td></tr>";

            messageBody = messageBody + "<tr style='background: #f8f8f8;border: 1px solid #ddd;'><td colspan='4' class='text-align-right'>  Shopping fees</td><td class='text-align-center'>" + Common.GeneralUtilities.CurrencyReplacer(String.Format("{0:c}", totalShippmntPrice)) + " " + currency + "<br/></td></tr>";
            messageBody = messageBody + "<tr style='background: #f8f8f8;border: 1px solid #ddd;'><td colspan='4' class='text-align-right'> Payment fees</td><td class='text-align-center'>" + Common.GeneralUtilities.CurrencyReplacer(String.Format("{0:c}", totalPaymentPrice)) + " " + currency + "<br/></td></tr>";

            // The grand total is OrderTotal plus shipping: an OrderTotal of 25 and shipping of 7
            // show 32, mirroring totallbl on the page.
            messageBody = messageBody + "<tr style='background: #f8f8f8;border: 1px solid #ddd;'><td colspan='4' class='text-align-right'> Total</td><td class='text-align-center'>" + Common.GeneralUtilities.CurrencyReplacer(String.Format("{0:c}", totalOrderPrice + totalShippmntPrice)) + " " + currency + "</td></tr>";
            messageBody = messageBody + "</tfoot></table>";

            return messageBody;

        }




        #endregion
    }
}
