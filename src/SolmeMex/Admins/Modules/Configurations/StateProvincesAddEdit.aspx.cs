/*
 * Serves an admin form that creates a new state or province, or edits an existing one, under a
 * country chosen from a drop-down. On first load Page_Load fills the country list through
 * FillCountries and preselects a country from the query string. When an Id is passed, it also
 * loads that record into the form and stores its Id in the hidden field. On postback
 * BtnSubmit_Click1 reads that hidden field: empty means insert, otherwise it updates the stored
 * record, and both paths return to the list filtered by the chosen country.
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

namespace NorsaLor.Admins.Modules.Configurations
{
    public partial class StateProvincesAddEdit : System.Web.UI.Page
    {
        #region Events / Bağlı Eventler

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, so that on postbacks the values the user posted are
            // not overwritten by the database values.
            if (!IsPostBack)
            {
                // The list is bound first so the selections below pick from real country items;
                // once it is bound, a SelectedValue that matches no country ID makes the setter
                // throw.
                FillCountries();

                if (!String.IsNullOrEmpty(Request.QueryString["CountryID"]))
                {
                    DdlCountries.SelectedValue = Request.QueryString["CountryID"];
                }

                if (!String.IsNullOrEmpty(Request.QueryString["Id"]))
                {

                    using (BGEntities _db = new BGEntities())
                    {
                        // Keeping the Id in the hidden field is what tells BtnSubmit_Click1 on
                        // postback to update instead of insert.
                        HF_StateProvinceID.Value = Request.QueryString["Id"];
                        // A non-numeric Id throws FormatException here.
                        int StateProvince_ID = Convert.ToInt32(Request.QueryString["Id"]);

                        var stateProvince = _db.StateProvinces.Where(x => x.Id == StateProvince_ID).FirstOrDefault();

                        if (stateProvince != null)
                        {

                            // The stored country overrides any CountryID taken from the query
                            // string.
                            DdlCountries.SelectedValue = Convert.ToString(stateProvince.CountryId);
                            TxtStateProvince.Text = stateProvince.Name;

                            Page.Title = "Edit State/Province ("+DdlCountries.SelectedItem.Text+" >> "+TxtStateProvince.Text+")";

                        }
                        else
                        {
                            // An unknown Id sends the user back to the list, and Redirect ends the
                            // response, so nothing after it runs.
                            Page.Response.Redirect("StateProvincesList");
                        }

                    }

                }

            }
        }

        #endregion

        #region Metods / Metodlar

        protected void FillCountries()
        {

            using (BGEntities _db = new BGEntities())
            {

                var countries = _db.Countries.OrderBy(x => x.Name).ToList();

                DdlCountries.DataTextField = "name";
                DdlCountries.DataValueField = "ID";
                DdlCountries.DataSource = countries;
                DdlCountries.DataBind();

                if (!String.IsNullOrEmpty(Request.QueryString["CountryId"]))
                {
                    DdlCountries.SelectedValue = Request.QueryString["CountryId"];
                }

            }

        }

        #endregion

        protected void BtnSubmit_Click1(object sender, EventArgs e)
        {
            if (HF_StateProvinceID.Value == "")
            {

                StateProvince entity = new StateProvince();

                entity.CountryId = Convert.ToInt32(DdlCountries.SelectedValue);
                entity.Name = TxtStateProvince.Text;

                using (BGEntities _db = new BGEntities())
                {

                    _db.StateProvinces.Add(entity);
                    // SaveChanges returns the number of written entries, so the redirect runs
                    // whenever the save does not throw.
                    if (_db.SaveChanges() != -1)
                    {
                        Response.Redirect("StateProvincesList?CountryID=" + DdlCountries.SelectedValue);
                    }
                }

            }
            else
            {

                using (BGEntities _db = new BGEntities())
                {

                    int StateProvince_ID = Convert.ToInt32(HF_StateProvinceID.Value);
                    StateProvince entity = _db.StateProvinces.Where(x=>x.Id == StateProvince_ID).FirstOrDefault();
                    if (entity == null)
                    {
                        Page.Response.Redirect("StateProvincesList");
                    }

                    entity.CountryId = Convert.ToInt32(DdlCountries.SelectedValue);
                    entity.Name = TxtStateProvince.Text;

                    if (_db.SaveChanges() != -1)
                    {
                        Response.Redirect("StateProvincesList?CountryID=" + DdlCountries.SelectedValue);
                    }
                }

            }
        }
    }
}
