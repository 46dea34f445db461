/*
 * Lists discounts with their type and their localized name and brief for the admin, bound once on
 * first load. FillGrid pairs each discount with its language rows inside one SQL query and keeps
 * only the rows whose language ID is 2.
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

namespace NorsaLor.Admins.Modules.Discounts
{
    public partial class DiscountList : System.Web.UI.Page
    {
        #region Events / Bağlı Eventler

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                FillGrid();
        }

        #endregion

        #region Metods / Metodlar

        protected void FillGrid()
        {

            using (BGEntities _db = new BGEntities())
            {
                // Allows up to 200 seconds for the query before it times out.
                _db.Database.CommandTimeout = 200;
                _db.Configuration.AutoDetectChangesEnabled = false;
                _db.Configuration.ValidateOnSaveEnabled = false;

                var discount = _db.Discounts;
                var discountLanguage = _db.DiscountLanguages;

                // This is an inner join: a discount without a row for language 2 is left out, and
                // one with several such rows appears once per row.
                var returnValue = discount.Join(discountLanguage,
                d => d.DiscountUID,
                s => s.DiscountID,
                (d, s) => new
                {
                    d,
                    s
                }).Where(x => x.s.DiscountLanguageID == 2)
                .Select(x => new
                {
                    DiscountUID = x.d.DiscountUID,
                    StartDate = x.d.StartDate,
                    EndDate = x.d.EndDate,
                    CouponCode = x.d.CouponCode,
                    DiscountTypeName = x.d.DiscountType.DiscountTypeName,
                    DiscountName = x.s.DiscountName,
                    DiscountBrief = x.s.DiscountBrief,
                    Active = x.d.Active
                }).ToList();

                // The repeater binds to anonymous objects, so its templates must use these
                // property names.
                Repeater_DiscountList.DataSource = returnValue;
                Repeater_DiscountList.DataBind();

            }

        }

        #endregion

    }
}
