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
            if (!IsPostBack)
            {

                if (!string.IsNullOrEmpty(Request.QueryString["OrderCustID"]))
                {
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
                var search = db.Orders.Where(x => x.OrderGuidInt == strcustID).FirstOrDefault();
                if (search == null)
                {
                    Response.Redirect("/Language/En/Customers/MyAccount");
                    return;
                }
                
                namelbl.Text = search.Address.FirstName + " " + search.Address.LastName;
                emaillbl.Text = search.Address.Email;
                companylbl.Text = search.Address.Company;
                citylbl.Text = search.Address.City;
                addresslbl.Text = search.Address.Address1;
                if (search.Address.StateProvince != null)
                {
                    statelbl.Text = search.Address.StateProvince.Name;
                }
                countrylbl.Text = search.Address.Country.Name;
                mobilelbl.Text = search.Address.PhoneNumber;
                faxlbl.Text = search.Address.FaxNumber;
                zipcodelbl.Text = search.Address.ZipPostalCode;
                LblVatNumber.Text = search.Address.VatNumber;
                orderidlbl.Text = search.OrderUID.ToString();
                lblDate.Text = search.CreatedOnUtc.AddHours(2).ToString("dddd, dd MMMM yyyy HH:mm:ss");
                totallbl.Text = search.OrderTotal.ToString() + Common.GeneralUtilities.AppSettings("currency");
                if ((from x in search.OrderItems select x).ToList().Count != 0)
                {
                    Repeater_Items.DataSource = from x in search.OrderItems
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
                    SubTotal = search.OrderSubtotalExclTax.ToString() + Common.GeneralUtilities.AppSettings("currency");
                    Total = search.OrderTotal.ToString() + Common.GeneralUtilities.AppSettings("currency");

                }
            }
        }
    }
}
