/*
 * Shows each product's visit counter for the admin, newest product first, and lets a row reset
 * that counter to zero. Page_Load binds the repeater once. The Reset command saves the change and
 * rebinds through FillGrid so the new zero is shown.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using BelvaNor_Lib.EF;

namespace NorsaLor.Admins.Modules.Customers
{
    public partial class VisitorsProductsList : System.Web.UI.Page
    {
        #region Events / Bağlı Eventler

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                FillGrid();
        }

        protected void Repeater_VisitorList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Reset")
            {
                // CommandArgument holds the product Id; an Id that matches no product does
                // nothing.
                int UID = Convert.ToInt32(e.CommandArgument);
                using (BGEntities _db = new BGEntities())
                {
                    var product = _db.Products.Where(x => x.Id == UID).FirstOrDefault();

                    if (product != null)
                    {
                        // Change tracking is on in this context, so SaveChanges writes this field.
                        product.VisitorCounter = 0;

                        if (_db.SaveChanges() != -1)
                            FillGrid();

                    }
                }
            }
        }

        #endregion

        #region Metods / Metodlar

        protected void FillGrid()
        {

            using (BGEntities _db = new BGEntities())
            {
                _db.Configuration.AutoDetectChangesEnabled = false;
                _db.Configuration.ValidateOnSaveEnabled = false;

                var products = _db.Products.OrderByDescending(c => c.CreatedOnUtc).Select(c => new
                {
                    Id = c.Id,
                    CreatedOnUtc = c.CreatedOnUtc,
                    ProductName = c.ProductLanguages.Select(u => u.ProductName).FirstOrDefault(),
                    VisitorCounter = c.VisitorCounter
                }).ToList();


                Repeater_VisitorList.DataSource = products;
                Repeater_VisitorList.DataBind();

            }

        }

        #endregion
    }
}
