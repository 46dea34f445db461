/*
 * An admin page lists brands and handles per-row commands from the list. fillList rebinds the
 * repeater after every change, so the grid shows the database state. Row commands delete a brand
 * or toggle its Active or ShowOnHome flag, identified by the command argument. The save-order
 * button writes each row's typed display order, rebinds the list, and shows a confirmation through
 * a client script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;

namespace SolmeMex.Admins.Modules.BrandsProduct
{
    public partial class BrandList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                fillList();
            }
        }

        private void fillList()
        {
            using (BGEntities e = new BGEntities())
            {
                // The inner join gives one row per brand translation. A brand with no translation
                // is not listed, and a brand with two translations is listed twice.
                var result = (from c in e.Brands
                              join x in e.BrandLanguages
                              on c.Id equals x.BrandID
                              select new
                              {
                                  ID = c.Id,
                                  Name = x.BrandName,
                                  EMail =x.Email,
                                  DisplayOrder=c.DisplayOrder,
                                  Active = c.Active,
                                  ShowOnHome=c.ShowOnHome
                              }).OrderBy(x=>x.DisplayOrder).ToList();

                RepeaterTbl.DataSource = result;
                RepeaterTbl.DataBind();
            }
        }

        protected void RepeaterTbl_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            var CommandName = e.CommandName;

            switch (CommandName)
            {
                case "Delete":
                    // The command argument carries the brand id of the clicked row.
                    var Deleteuid = Convert.ToInt32(e.CommandArgument);
                    using (BGEntities db = new BGEntities())
                    {
                        // The first translation row for the brand is removed and saved before the
                        // brand itself. The list is rebound only when the brand row exists.
                        var obj_BrandLanguage = db.BrandLanguages.Where(x => x.BrandID == Deleteuid).FirstOrDefault();
                        if (obj_BrandLanguage != null)
                        {
                            db.BrandLanguages.Remove(obj_BrandLanguage);
                            db.SaveChanges();
                        }
                        var obj_Brand = db.Brands.Where(x => x.Id == Deleteuid).FirstOrDefault();
                        if (obj_Brand != null)
                        {
                           
                            db.Brands.Remove(obj_Brand);
                            db.SaveChanges();
                            fillList();
                        }
                       
                    }
                    break;
                case "Active":
                    var ActiveUid = Convert.ToInt32(e.CommandArgument);
                    using (BGEntities db = new BGEntities())
                    {
                        var obj = db.Brands.Where(x => x.Id == ActiveUid).FirstOrDefault();
                        // Each click flips the flag, so two clicks restore the original value.
                        obj.Active = !obj.Active;
                        db.SaveChanges();
                        fillList();
                    }
                    break;
                case "ShowOnHome":
                    var ShowuId = Convert.ToInt32(e.CommandArgument);
                    using (BGEntities db = new BGEntities())
                    {
                        var obj = db.Brands.Where(x => x.Id == ShowuId).FirstOrDefault();
                        // ShowOnHome is toggled the same way as Active, then the list is rebound.
                        obj.ShowOnHome = !obj.ShowOnHome;
                        db.SaveChanges();
                        fillList();
                    }
                    break;
                default:
                    break;
            }
        }

        protected void Btn_SaveOrder_Click1(object sender, EventArgs e)
        {
            // Rebinding after saving makes the rows appear in their new display order.
            SaveOrder();
            fillList();
        }

        protected void SaveOrder()
        {
            using (BGEntities db = new BGEntities())
            {
                foreach (RepeaterItem item in RepeaterTbl.Items)
                {
                    TextBox Tb_Order = new TextBox();
                    HiddenField Hf_ID = new HiddenField();
                    Tb_Order = item.FindControl("TxtOrderBy") as TextBox;
                    Hf_ID = item.FindControl("HfBrandID") as HiddenField;
                    // Items without an HfBrandID field are skipped. Each brand's order is saved on
                    // its own, and the order box must hold an integer text such as "3".
                    if (Hf_ID != null)
                    {
                        var ID = Convert.ToInt32(Hf_ID.Value);
                        var Brand = db.Brands.Where(x => x.Id == ID).FirstOrDefault();
                        Brand.DisplayOrder = Convert.ToInt32(Tb_Order.Text);
                        db.SaveChanges();
                    }
                }
                //Start Message
                string Message = "Done, <br/> Pages Order saved";
                // The message is shown by calling a client-side MessageShow function when the page
                // is rendered again.
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "MessageShow('" + Message + "');", true);
                //End Message
            }
        }
    }
}
