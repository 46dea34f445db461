/*
 * Lists product reviews with the customer's name for the admin, newest first, and lets a row
 * delete its review. FillGrid runs on first load and again after each successful delete, so the
 * repeater shows the database contents rather than stale view state.
 */
using System;
using System.Collections.Generic;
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
    public partial class RateList : System.Web.UI.Page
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
                // The query only projects into anonymous objects, so this context needs neither
                // change detection nor validation.
                _db.Configuration.AutoDetectChangesEnabled = false;
                _db.Configuration.ValidateOnSaveEnabled = false;

                // The projection runs in SQL, with c.Customer resolved through a join, so only
                // these six values come back per review.
                var reviews = _db.ProductReviews.OrderByDescending(c => c.CreatedOnUtc).Select(c => new
                {
                    Id = c.Id,
                    CreatedOnUtc = c.CreatedOnUtc,
                    FirstName = c.Customer.FirstName,
                    LastName = c.Customer.LastName,
                    Rating = c.Rating,
                    ReviewText = c.ReviewText
                }).ToList();


                Repeater_RateList.DataSource = reviews;
                Repeater_RateList.DataBind();

            }

        }

        #endregion

        protected void Repeater_RateList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                // CommandArgument carries the review Id; an Id that matches no review leaves the
                // page unchanged.
                int UID = Convert.ToInt32(e.CommandArgument);
                using (BGEntities _db = new BGEntities())
                {
                    var review = _db.ProductReviews.Where(x => x.Id == UID).FirstOrDefault();

                    if (review != null)
                    {
                        _db.ProductReviews.Remove(review);

                        if (_db.SaveChanges() != -1)
                            FillGrid();

                    }
                }
            }
        }

    }
}
