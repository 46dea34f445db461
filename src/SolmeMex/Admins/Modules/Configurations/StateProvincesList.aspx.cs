/*
 * Admin list of the states or provinces of one country, picked in a drop-down, with a delete
 * command that only removes a state with no shipping fees. The country list must be bound and
 * selected before FillStates runs, because FillStates reads the drop-down's selected value.
 */
using BelvaNor_Lib.EF;
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

namespace NorsaLor.Admins.Modules.Configurations
{
	public partial class StateProvincesList : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				FillCountries();
				if (!string.IsNullOrEmpty(Request.QueryString["CountryID"]))
				{
					// A CountryID from the query string preselects that country; otherwise the
					// first country in name order stays selected.
					DdlCountries.SelectedValue = Request.QueryString["CountryID"];
				}
				FillStates();
			}
		} 

		protected void FillCountries()
		{
			using (var _dbContext = new BGEntities())
			{
				List<Country> _listCountries = _dbContext.Countries.OrderBy(x => x.Name).ToList();
				DdlCountries.DataTextField = "name";
				DdlCountries.DataValueField = "ID";
				DdlCountries.DataSource = _listCountries;
				DdlCountries.DataBind();
			}
		}

		protected void FillStates()
		{
			using (var _dbContext = new BGEntities())
			{
				int CountryID = Convert.ToInt32(DdlCountries.SelectedValue);
				// Each row gets Id, Name and FeesCount, the number of linked ShippingFees, for the
				// repeater to show.
				var _listStates = _dbContext.StateProvinces.Where(x => x.CountryId == CountryID).OrderBy(x => x.Name).
					Select(x => new
					{
						Id = x.Id,
						Name = x.Name,
						FeesCount= x.ShippingFees.Count()
					}).ToList();
				Repeater_StateProvinceList.DataSource = _listStates;
				Repeater_StateProvinceList.DataBind();
			}
		}

		protected void Repeater_StateProvinceList_ItemCommand1(object source, RepeaterCommandEventArgs e)
		{
			if (e.CommandName == "Del")
			{
				using (var _dbContext = new BGEntities())
				{
					int State_ID = Convert.ToInt32(e.CommandArgument);
					// The filter matches only a state with the given ID and no shipping fees. A
					// null result means the state either does not exist or still has fees, and
					// both cases show the same alert.
					StateProvince _states = _dbContext.StateProvinces.Where(x => !x.ShippingFees.Any() & x.Id == State_ID).FirstOrDefault();
					if (_states != null)
					{
						_dbContext.StateProvinces.Remove(_states);
						if (_dbContext.SaveChanges() != -1)
						{
							FillStates();
						}
					}
					else
					{
						Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "MessageShow('Can\\'t delete the state, please remove the fees linked with this state first');", true);
					}
				} // end using
			}
		}

		/// <summary>
		/// Picking another country rebinds the repeater with that country's states.
		/// </summary>
		protected void DdlCountries_SelectedIndexChanged1(object sender, EventArgs e)
		{
			FillStates();
		}
	}
} 
