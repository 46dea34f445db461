/*
 * Serves an admin page that adds or edits one shipping-fee row, keyed by country, an optional
 * state or province, and an item count. On the first load, Page_Load fills the country list and
 * then the state list, which depends on the selected country. When an Id is given, it also loads
 * the record into the form and keeps that Id in HF_CountryID. BtnSubmit_Click1 reads HF_CountryID
 * to choose between adding and updating. When adding, it allows an item count other than 1 only
 * after a count-1 row exists for the same country and state.
 */
using System;
using BelvaNor_Lib.EF;
using System.Linq;
using System.Collections.Generic;

namespace SolmeMex.Admins.Modules.Sales
{
    public partial class ShippingFeesAddEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first GET, so the user's dropdown and textbox choices survive
            // postbacks instead of being rebound.
            if (!IsPostBack)
            {
                FillCountries();

                if (!string.IsNullOrEmpty(Request.QueryString["CountryID"]))
                {
                    DdlCountries.SelectedValue = Request.QueryString["CountryID"];
                }
                // FillStates reads DdlCountries.SelectedValue, so it must run after the country is
                // chosen, or the states shown will belong to whichever country is selected by
                // default.
                FillStates();
                if (!string.IsNullOrEmpty(Request.QueryString["Id"]))
                {
                    using (BGEntities DB = new BGEntities())
                    {
                        // HF_CountryID holds the shipping-fee record's Id, not a country id, and a
                        // non-empty value makes BtnSubmit_Click1 update that row instead of adding
                        // one.
                        HF_CountryID.Value = Request.QueryString["Id"];
                        int ShippingFees_ID = Convert.ToInt32(Request.QueryString["Id"]);
                        ShippingFee _ShippingFees = DB.ShippingFees.Where(x => x.ShippingFees_ID == ShippingFees_ID).FirstOrDefault();
                        if (_ShippingFees != null)
                        {
                            DdlCountries.SelectedValue = Convert.ToString(_ShippingFees.CountryID);
                            // The states are rebound for the record's own country before a state
                            // is selected, because a value missing from the bound list cannot be
                            // selected.
                            FillStates();
                            if (_ShippingFees.StateProvince != null)
                            {
                                DdlStateProvinces.SelectedValue = Convert.ToString(_ShippingFees.StateProvinceID);
                            }
                            TxtShippingItemsCount.Text = Convert.ToString(_ShippingFees.ShippingItemsCount);
                            TxtShippingFees.Text = Convert.ToString(_ShippingFees.ShippingFees);
                            // The title is, for example, "Edit Shipping fees (CountryName -
                            // StateName)", or "Edit Shipping fees (CountryName)" when the "All
                            // States" entry with empty value is selected.
                            Page.Title = "Edit Shipping fees (" + DdlCountries.SelectedItem.Text + (DdlStateProvinces.SelectedValue != "" ? " - " + DdlStateProvinces.SelectedItem.Text : "") + ")";
                        }
                        else
                        {
                            // An Id that matches no row sends the user back to the list instead of
                            // showing an empty edit form.
                            Response.Redirect("ShippingFeesList");
                        }
                    }
                }
            }
        }
        #region  Data Setup

        protected void FillCountries()
        {

            using (BGEntities DB = new BGEntities())
            {
                // Countries are sorted by name, and each item's value is the country ID that
                // FillStates and the save code convert with Convert.ToInt32.
                List<Country> Countries = DB.Countries.OrderBy(x => x.Name).ToList();
                DdlCountries.DataTextField = "name";
                DdlCountries.DataValueField = "ID";
                DdlCountries.DataSource = Countries;
                DdlCountries.DataBind();
                // QueryString lookups ignore case, so this matches the same "CountryID" parameter
                // that Page_Load reads.
                if (!string.IsNullOrEmpty(Request.QueryString["CountryId"]))
                {
                    DdlCountries.SelectedValue = Request.QueryString["CountryId"];
                    FillStates();
                }

            }
        }

        protected void FillStates()
        {

            using (BGEntities DB = new BGEntities())
            {
                // This assumes a numeric country is selected; the default first item of the bound
                // list serves when none was chosen.
                int CountryID = Convert.ToInt32(DdlCountries.SelectedValue);
                List<StateProvince> StateProvinces = DB.StateProvinces.Where(x => x.CountryId == CountryID).OrderBy(x => x.Name).ToList();
                DdlStateProvinces.DataTextField = "name";
                DdlStateProvinces.DataValueField = "ID";
                DdlStateProvinces.DataSource = StateProvinces;
                DdlStateProvinces.DataBind();
                // The "All States" item with an empty value is inserted after DataBind so
                // rebinding does not remove it; an empty value means the fee applies to the whole
                // country.
                DdlStateProvinces.Items.Insert(0, new System.Web.UI.WebControls.ListItem("All States", ""));

            }
        }

        #endregion
        protected void DdlCountries_SelectedIndexChanged1(object sender, EventArgs e)
        {
            // Rebinding resets the state choice to the first item, "All States", whenever the
            // country changes.
            FillStates();
        }

        protected void BtnSubmit_Click1(object sender, EventArgs e)
        {

            // An empty HF_CountryID means Page_Load found no Id, so a new row is created.
            if (HF_CountryID.Value == "")
            {


                ShippingFee _ShippingFees = new ShippingFee();
                _ShippingFees.CountryID = Convert.ToInt32(DdlCountries.SelectedValue);
                if (DdlStateProvinces.SelectedValue != "")
                {
                    _ShippingFees.StateProvinceID = Convert.ToInt32(DdlStateProvinces.SelectedValue);
                }


                // province_id stays null when "All States" was picked, so the lookup below matches
                // country-wide rows.
                int? province_id = _ShippingFees.StateProvinceID;
                using (BGEntities DB = new BGEntities())
                {
                    // This is true only when a row with ShippingItemsCount 1 already exists for
                    // this country and state; in that case any item count may be added.
                    if (DB.ShippingFees.Where(x => x.ShippingItemsCount == 1 && x.StateProvinceID == province_id && x.CountryID == _ShippingFees.CountryID).ToList().Select(a => { return a.ShippingItemsCount == 1; }).FirstOrDefault())
                    {
                        _ShippingFees.ShippingItemsCount = Convert.ToInt32(TxtShippingItemsCount.Text);
                        _ShippingFees.ShippingFees = Convert.ToDouble(TxtShippingFees.Text);
                        DB.ShippingFees.Add(_ShippingFees);

                        if (DB.SaveChanges() != (-1))
                        {
                            Response.Redirect("ShippingFeesList?CountryID=" + DdlCountries.SelectedValue);
                        }
                        else
                        {
                            Lbl_Alert.Visible = true;
                        }

                    }
                    else
                    {


                        // With no count-1 row yet, only the exact text "1" is accepted, so the
                        // base row is created first; text such as "2" or "01" shows Lbl_Alert
                        // instead.
                        if (TxtShippingItemsCount.Text == "1")
                        {

                            _ShippingFees.ShippingItemsCount = Convert.ToInt32(TxtShippingItemsCount.Text);
                            _ShippingFees.ShippingFees = Convert.ToDouble(TxtShippingFees.Text);
                            DB.ShippingFees.Add(_ShippingFees);
                            if (DB.SaveChanges() != (-1))
                            {
                                Response.Redirect("ShippingFeesList?CountryID=" + DdlCountries.SelectedValue);
                            }
                        }
                        else
                        {
                            Lbl_Alert.Visible = true;

                        }



                    }
                }
            }

            else
            {
                using (BGEntities DB = new BGEntities())
                {
                    int ShippingFees_ID = Convert.ToInt32(HF_CountryID.Value);
                    // Edit mode expects the row with this Id to still exist and then overwrites
                    // all four of its fields.
                    ShippingFee _ShippingFees = DB.ShippingFees.Where(x => x.ShippingFees_ID == ShippingFees_ID).FirstOrDefault();
                    _ShippingFees.CountryID = Convert.ToInt32(DdlCountries.SelectedValue);
                    if (DdlStateProvinces.SelectedValue != "")
                    {
                        _ShippingFees.StateProvinceID = Convert.ToInt32(DdlStateProvinces.SelectedValue);
                    }
                    else
                    {
                        // Choosing "All States" while editing clears a previously saved state,
                        // making the fee country-wide.
                        _ShippingFees.StateProvinceID = null;
                    }
                    _ShippingFees.ShippingItemsCount = Convert.ToInt32(TxtShippingItemsCount.Text);
                    _ShippingFees.ShippingFees = Convert.ToDouble(TxtShippingFees.Text);

                    if (DB.SaveChanges() != (-1))
                    {
                        // Passing CountryID back lets the list page preselect the country that was
                        // just saved.
                        Response.Redirect("ShippingFeesList?CountryID=" + DdlCountries.SelectedValue);

                    }

                }

            }
        }
    }
}
