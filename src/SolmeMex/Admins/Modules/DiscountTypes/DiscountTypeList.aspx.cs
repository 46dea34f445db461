/*
 * Shows every discount type in a repeater, binding it once on the first request.
 */
using BelvaNor_Lib.EF;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace NorsaLor.Admins.Modules.DiscountTypes
{
    public partial class DiscountTypeList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                FillGrid();
            }
        }



        protected void FillGrid()
        {
            using (BGEntities db = new BGEntities())
            {
                // The query only reads, so change detection and save validation are turned off,
                // and the command timeout is 200 seconds.
                db.Database.CommandTimeout = 200;
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.ValidateOnSaveEnabled = false;

                // Select(d => d) returns the entities unchanged; all rows are loaded, with no
                // filter or ordering.
                var Model = db.DiscountTypes.Select(d => d).ToList();

                Repeater_DiscountTypeList.DataSource = Model;
                Repeater_DiscountTypeList.DataBind();
            }
        }


    }
}
