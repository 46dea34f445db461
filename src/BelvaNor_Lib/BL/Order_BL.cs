/*
 * Builds and sends the two mails of a new order: a notice with the customer's billing details to
 * the configured Sender, and a confirmation to the customer. Both bodies start in Template, which
 * reads the template file and fills the tokens the two mails share, including the items table that
 * OrderDetails renders from the order's OrderItems rows. Each public method then replaces its own
 * @@...@@ tokens by plain string substitution and passes the text to Send. All of it reads
 * HttpContext.Current, so it only works inside a web request.
 */
using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using BelvaNor_Lib.EF;
using GeneralUtilities = global::Common.GeneralUtilities;

namespace BelvaNor_Lib.BL
{
    /// <summary>The two mails of a new order, from the templates /Admins/MailTemplates/OrderMail.aspx and OrderMailConfirmation.aspx.</summary>
    public static class Order_BL
    {
        public static void SendOrderMail(BGEntities db, Order order)
        {
            // Find returns null when no customer has this id, and the first Replace below then
            // throws.
            var customer = db.Customers.Find(order.CustomerId);
            // Include fetches Country in the same query; First throws if the billing address row
            // is missing.
            var address = db.Addresses.Include(a => a.Country).First(a => a.Id == order.BillingAddressId);
            // Customer and address values are HTML-encoded because they go into an HTML body; the
            // date is UtcNow plus two hours, in the current culture's format.
            string body = Template("OrderMail.aspx", db, order)
                .Replace("@@FirstName@@", HttpUtility.HtmlEncode(customer.FirstName))
                .Replace("@@LastName@@", HttpUtility.HtmlEncode(customer.LastName))
                .Replace("@@Email@@", HttpUtility.HtmlEncode(customer.Email))
                .Replace("@@Country@@", HttpUtility.HtmlEncode(address.Country.Name))
                .Replace("@@City@@", HttpUtility.HtmlEncode(address.City))
                .Replace("@@Address@@", HttpUtility.HtmlEncode(address.Address1))
                .Replace("@@Mobile@@", HttpUtility.HtmlEncode(address.PhoneNumber))
                .Replace("@@VatNumber@@", HttpUtility.HtmlEncode(address.VatNumber))
                .Replace("@@Date@@", Convert.ToString(DateTime.UtcNow.AddHours(2)));
            // The subject shows OrderGuidInt, while @@OrderID@@ in the body holds OrderUID.
            Send(GeneralUtilities.AppSettings("Sender"), GeneralUtilities.AppSettings("ProjectName") + " -  New order #" + order.OrderGuidInt + " placed", body);
        }

        public static void SendOrderConfirmationMail(BGEntities db, Order order)
        {
            var customer = db.Customers.Find(order.CustomerId);
            string body = Template("OrderMailConfirmation.aspx", db, order).Replace("@@Name@@", HttpUtility.HtmlEncode(customer.FirstName));
            Send(customer.Email, GeneralUtilities.AppSettings("ProjectName") + " - order #" + order.OrderGuidInt + " placed", body);
        }

        static string Template(string file, BGEntities db, Order order)
        {
            // ReadAllText throws if the template file is absent; OrderDetails queries the database
            // on each call, so sending both mails runs it twice.
            return File.ReadAllText(HttpContext.Current.Server.MapPath("~/Admins/MailTemplates/" + file))
                .Replace("@@ServerName@@", HttpContext.Current.Request.ServerVariables["Server_Name"])
                .Replace("@@ProjectName@@", GeneralUtilities.AppSettings("ProjectName"))
                .Replace("@@OrderID@@", order.OrderUID.ToString())
                .Replace("@@OrderDetails@@", OrderDetails(db, order));
        }

        /// <summary>The items table: photo, name, unit price, quantity and line total, then the order's totals.</summary>
        static string OrderDetails(BGEntities db, Order order)
        {
            // Each image src is this base plus {ProductId}/{photo}, so a product with no picture
            // leaves src ending in a slash.
            string images = "http://" + HttpContext.Current.Request.ServerVariables["Server_Name"] + "/" + GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/";
            // Photo is the picture with the lowest PhotoOrderBy; Name is the first
            // ProductLanguages row, with no language filter.
            var items = db.OrderItems.Where(i => i.OrderId == order.OrderUID).Select(i => new
            {
                i.ProductId,
                i.UnitPriceExclTax,
                i.Quantity,
                Photo = i.Product.ProductPictures.OrderBy(p => p.PhotoOrderBy).Select(p => p.PhotoName).FirstOrDefault(),
                Name = i.Product.ProductLanguages.Select(l => l.ProductName).FirstOrDefault()
            }).ToList();
            // Formats by the current culture's currency pattern, passes the text through
            // CurrencyReplacer, then appends the order's CustomerCurrencyCode.
            Func<decimal, string> money = v => GeneralUtilities.CurrencyReplacer(string.Format("{0:c}", v)) + " " + order.CustomerCurrencyCode;
            var html = new StringBuilder("<table style='width: 100%;border: 1px solid #ccc;'><thead><tr><th>photo</th><th>Product Name</th><th>Price</th><th>Quantity</th><th>Total</th></tr></thead><tbody>");
            foreach (var i in items)
                html.Append("<tr><td><img height='80' alt='" + HttpUtility.HtmlEncode(i.Name) + "' src='" + images + i.ProductId + "/" + i.Photo + "' /></td><td><b>" + HttpUtility.HtmlEncode(i.Name)
                    + "</b></td><td>" + money(i.UnitPriceExclTax) + "</td><td>" + i.Quantity + "</td><td>" + money(i.UnitPriceExclTax * i.Quantity) + "</td></tr>");
            html.Append("</tbody><tfoot>");
            decimal subTotal = items.Sum(i => i.UnitPriceExclTax * i.Quantity);
            // Discount is the item subtotal minus OrderTotal, and Total adds shipping to
            // OrderTotal: items of 100, an OrderTotal of 90 and shipping of 10 give Discount 10
            // and Total 100.
            foreach (var row in new[] { Tuple.Create("Sub total", subTotal), Tuple.Create("Discount", subTotal - order.OrderTotal), Tuple.Create("Shipping fees", order.OrderShippingExclTax), Tuple.Create("Total", order.OrderTotal + order.OrderShippingExclTax) })
                html.Append("<tr><td colspan='4'>" + row.Item1 + "</td><td>" + money(row.Item2) + "</td></tr>");
            return html.Append("</tfoot></table>").ToString();
        }

        static void Send(string to, string subject, string body)
        {
            // Convert.ToInt32 and ToBoolean give 0 or false for a null setting and throw
            // FormatException on text they cannot parse; the final "" means no attachment.
            global::Common.SendMail.SendSMTPEmail_English(GeneralUtilities.AppSettings("Sender"), to, subject, body, GeneralUtilities.AppSettings("SMTP"),
                GeneralUtilities.AppSettings("MailUsername"), GeneralUtilities.AppSettings("MailPassword"), Convert.ToInt32(GeneralUtilities.AppSettings("OutPort")),
                GeneralUtilities.AppSettings("Domain"), Convert.ToBoolean(GeneralUtilities.AppSettings("EnabelSsl")), Convert.ToBoolean(GeneralUtilities.AppSettings("UseDefaultCredentials")), "");
        }
    }
}
