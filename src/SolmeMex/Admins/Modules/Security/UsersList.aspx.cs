/*
 * Lists admin-side accounts: on the first load it reads V_Customers, leaves out rows whose
 * CustomerRole_Id is 3 or 4, and binds the rest to Repeater_UsersList.
 */
using System;
using SolmeMex.Admins.Usercontrols.Security;
using BelvaNor_Lib.EF;
using System.Linq;
using System.Collections.Generic;

namespace SolmeMex.Admins.Modules.Security
{
    public partial class UsersList : System.Web.UI.Page
    {
        protected SecurityMenu SecurityMenu;
        public int dbContextTimeout = 1200;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                FillGrid();
            }
        }


        protected void FillGrid()
        {
            using (BGEntities DB = new BGEntities())
            {
                DB.Database.CommandTimeout = dbContextTimeout;

                // The filter runs in the database query, and the rows are materialized before the
                // context is disposed so the repeater can bind them.
                List<V_Customers> _Customers = DB.V_Customers.Where(c=> c.CustomerRole_Id != 3 && c.CustomerRole_Id != 4).ToList();
                Repeater_UsersList.DataSource = _Customers;
                Repeater_UsersList.DataBind();
            }
        }
    }
}
