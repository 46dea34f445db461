/*
 * Lists customer accounts on an admin page. On first load, FillGrid reads each mapping row for the
 * Customer role, newest account first, and binds one projected row per mapping to the repeater.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;
using System.Data.Entity;
using System.Configuration;

namespace SolmeMex.Admins.Modules.Customers
{
    public partial class CustomerList : SolmeMex.Bases.BasePage_Admin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on first load keeps postbacks from querying the database again.
            if (!IsPostBack)
            {
                using (BelvaNor_Lib.EF.BGEntities bGEntities = new BelvaNor_Lib.EF.BGEntities())
                {
                    (from l in bGEntities.Languages
                     select l).ToList();
                }
                FillGrid();
            }
        }

        /// <summary>
        /// Selecting only the displayed columns lets Entity Framework query those columns instead
        /// of loading full Customer entities.
        /// </summary>
        protected void FillGrid()
        {
            using (BGEntities db = new BGEntities())
            {
                // switch off entity change tracking used by Entity Framework. 
                // these flags has no effects on the lazy loading
                db.Database.CommandTimeout = dbContextTimeout;
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.ValidateOnSaveEnabled = false;

                //EF query
                var query = from c in db.Customer_CustomerRole_Mapping
                            where c.CustomerRole_Id == (int)BelvaNor_Lib.Customers.Customer.CustomerRoleEnum.Customer
                            orderby c.Customer.CreatedOnUtc descending
                            select new
                            {
                                // A customer with several Customer-role mapping rows would appear
                                // once per row, since no Distinct is applied.
                                FirstName = c.Customer.FirstName,
                                LastName = c.Customer.LastName,
                                UserName = c.Customer.Username,
                                LastLoginDateUtc = c.Customer.LastLoginDateUtc,
                                Active = c.Customer.Active,
                                Id = c.Customer.Id
                            };

                // ToList must run inside the using block, because enumerating the query after the
                // context is disposed throws.
                Repeater_CustomerList.DataSource = query.ToList();
                Repeater_CustomerList.DataBind();
            }
        }
    }
}
