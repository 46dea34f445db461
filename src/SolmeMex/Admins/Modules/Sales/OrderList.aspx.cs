/*
 * Lists orders that are not flagged deleted, newest first, in a repeater, and handles per-row
 * delete, a paid toggle and a bulk delete. FillGrid projects each order with its customer's name
 * and email and an item count. Every action that changes data calls FillGrid again so the repeater
 * shows the saved state. Each action opens its own BGEntities context, and row commands pass the
 * order's OrderUID as the command argument.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace NorsaLor.Admins.Modules.Sales
{
    public partial class OrderList : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                using (BGEntities db = new BGEntities())
                {
                    db.Database.CommandTimeout = 120;
                    db.Configuration.AutoDetectChangesEnabled = false;
                    db.Configuration.ValidateOnSaveEnabled = false;
                }
                FillGrid();
            }
        }

        protected void FillGrid()
        {
            using (BGEntities db = new BGEntities())
            {
                db.Database.CommandTimeout = 120;
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.ValidateOnSaveEnabled = false;

                // Only orders with Deleted false are shown, ordered by CreatedOnUtc descending.
                // ItemsCount counts order-item rows, so one item with Quantity 3 adds 1.
                // CustomerName joins the first and last name with a space.
                var Model = db.Orders.Where(o => o.Deleted == false).OrderByDescending(o => o.CreatedOnUtc).
                    Select(o => new
                    {
                        o.OrderUID,
                        o.OrderTotal,
                        o.OrderGuidInt,
                        o.OrderGuid,
                        o.IsPaid,
                        ItemsCount = o.OrderItems.Select(i => i.Quantity).Count(),
                        o.CreatedOnUtc,
                        o.CustomerId,
                        CustomerName = o.Customer.FirstName + " " + o.Customer.LastName,
                        CustomerEmail = o.Customer.Email


                    }).ToList();

                Repeater_OrdersList.DataSource = Model;
                Repeater_OrdersList.DataBind();
            }
        }





        protected void Repeater_OrdersList_ItemCommand1(object source, RepeaterCommandEventArgs e)
        {
            string commandName = e.CommandName;
            switch (commandName)
            {
                case "Del":
                    // The command argument must be a numeric OrderUID; if no order matches, the
                    // grid stays as it is.
                    var id = Convert.ToInt32(e.CommandArgument);
                    using (BGEntities db = new BGEntities())
                    {
                        // delete order records
                        var OrderToDelete = db.Orders.Where(x => x.OrderUID == id).FirstOrDefault();
                        if (OrderToDelete != null)
                        {
                            // The order's items are marked for removal before the order itself, so
                            // both reach the database in the same SaveChanges call.
                            db.OrderItems.RemoveRange(OrderToDelete.OrderItems);
                            db.Orders.Remove(OrderToDelete);
                            if (db.SaveChanges() != -1)
                            {
                                this.FillGrid();
                            }
                        }
                    }
                    break;

                case "Pay":
                    var uid = Convert.ToInt32(e.CommandArgument);
                    using (BGEntities db = new BGEntities())
                    {
                        var Order = db.Orders.Where(x => x.OrderUID == uid).FirstOrDefault();
                        // Pay flips IsPaid, so the same button marks an unpaid order paid and a
                        // paid order unpaid.
                        Order.IsPaid = !Order.IsPaid;
                        db.SaveChanges();
                        this.FillGrid();
                    }
                    break;



            }
        }

        protected void BtnDeleteAll_Click1(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {
                // Loads every order with no Deleted filter, so orders hidden from the grid are
                // removed too.
                var OrdersToDelete = db.Orders.ToList();

                if (OrdersToDelete != null)
                {
                    foreach (var orderRow in OrdersToDelete)
                    {
                        // Each order is saved on its own, so a failure partway leaves the earlier
                        // orders already deleted; the grid is refilled after each save and once
                        // more at the end.
                        db.OrderItems.RemoveRange(orderRow.OrderItems);
                        db.Orders.Remove(orderRow);

                        if (db.SaveChanges() != -1)
                        {
                            this.FillGrid();
                        }

                    }
                    this.FillGrid();
                }
            }

        }

    }
}
