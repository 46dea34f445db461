/*
 * Admin page that lists shipping fees for a chosen country, optionally narrowed to one state or
 * province, and deletes single fees. On first load the country list is bound, a CountryID query
 * value preselects a country, and then the state list and the fee list are built in that order,
 * because each step reads the previous dropdown's selection. Changing the country rebuilds the
 * states and then the fees; changing the state only reloads the fees.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins.Modules.Sales
{
    public partial class ShippingFeesList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                FillCountries();
                if (!string.IsNullOrEmpty(Request.QueryString["CountryID"]))
                {
                    // Set after FillCountries so the query value can match a bound country Id.
                    DdlCountries.SelectedValue = Request.QueryString["CountryID"];
                }
                FillStates();
                FillData();
            }
        }
        public void FillData()
        {
            using (BGEntities db = new BGEntities())
            {
                // Without a selected country, nothing is queried or bound.
                if (DdlCountries.SelectedValue != "")
                {
                    int CountryID = Convert.ToInt32(DdlCountries.SelectedValue);
                    // Fees for the country are sorted by ShippingItemsCount, with country and
                    // state names read through navigation properties for display.
                    var Fees = db.ShippingFees.Where(x => x.CountryID == CountryID).OrderBy(x => x.ShippingItemsCount).Select(x => new
                    {
                        x.ShippingFees_ID,
                        x.CountryID,
                        CountryName = x.Country.Name,
                        x.StateProvinceID,
                        StateProvinceName = x.StateProvince.Name,
                        x.ShippingItemsCount,
                        x.ShippingFees,
                    }).ToList();


                    // An empty value, the "All States" entry, keeps every state; otherwise rows
                    // are filtered in memory after the query has run.
                    if (!string.IsNullOrEmpty(DdlStateProvinces.SelectedValue))
                    {
                        int StateProvinceID = Convert.ToInt32(DdlStateProvinces.SelectedValue);
                        Fees = Fees.Where(w => w.StateProvinceID == StateProvinceID).ToList();
                    }
                    Repeater_ShippingFeesList.DataSource = Fees;
                    Repeater_ShippingFeesList.DataBind();
                }
            }
        }
        protected void FillCountries()
        {
            using (BGEntities db = new BGEntities())
            {
                // Country Ids are bound as item values, so SelectedValue later converts to the
                // Country Id.
                List<Country> Countries = db.Countries.OrderBy(x => x.Name).ToList();
                DdlCountries.DataTextField = "Name";
                DdlCountries.DataValueField = "Id";
                DdlCountries.DataSource = Countries;
                DdlCountries.DataBind();
            }
        }
        protected void FillStates()
        {
            using (BGEntities db = new BGEntities())
            {
                // Requires a selected country whose value parses as an integer.
                int CountryID = Convert.ToInt32(DdlCountries.SelectedValue);
                List<StateProvince> StateProvinces = db.StateProvinces.Where(x => x.CountryId == CountryID).OrderBy(x => x.Name).ToList();
                DdlStateProvinces.DataTextField = "Name";
                DdlStateProvinces.DataValueField = "Id";
                DdlStateProvinces.DataSource = StateProvinces;
                DdlStateProvinces.DataBind();
                // Inserted after DataBind so the bind does not remove it; its empty value tells
                // FillData not to filter by state.
                DdlStateProvinces.Items.Insert(0, new ListItem("All States", ""));
            }
        }

        protected void DdlCountries_SelectedIndexChanged1(object sender, EventArgs e)
        {
            // States are rebuilt first so the state list belongs to the new country before the
            // fees reload.
            FillStates();
            FillData();
        }

        protected void DdlStateProvinces_SelectedIndexChanged1(object sender, EventArgs e)
        {
            FillData();
        }

        protected void Repeater_ShippingFeesList_ItemCommand1(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Del")
            {
                using (BGEntities db = new BGEntities())
                {
                    int ShippingFees_ID = Convert.ToInt32(e.CommandArgument);
                    // A missing row, for example one already deleted, is skipped without error.
                    ShippingFee Sf = db.ShippingFees.Where(x => x.ShippingFees_ID == ShippingFees_ID).FirstOrDefault();
                    if (Sf != null)
                    {
                        db.ShippingFees.Remove(Sf);
                        // Rebinds the list after the save so the removed fee no longer appears.
                        if (db.SaveChanges() != -1)
                        {
                            FillData();
                        }
                    }
                }
            }
        }
    }
}
