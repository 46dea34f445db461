/*
 * Shows specification attributes in a repeater with their names from the language table, ordered
 * by DisplayOrder. The grid is built only on the first load and not on postbacks. dbContextTimeout
 * comes from BasePage_Admin.
 */
using System;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Security;
using Common;
using System.Linq;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace SolmeMex.Admins.Modules.SpecificationList
{
    public partial class SpecificationAttributeList : SolmeMex.Bases.BasePage_Admin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                using (BGEntities objDB = new BGEntities())
                {
                    objDB.Database.CommandTimeout = dbContextTimeout;
                    objDB.Configuration.AutoDetectChangesEnabled = false;
                    objDB.Configuration.ValidateOnSaveEnabled = false;
                }
                FillGrid();
            }
        }
        protected void FillGrid()
        {
            using (BGEntities objDB = new BGEntities())
            {
                // These settings apply to this context only. Change tracking and save validation
                // are turned off because this method only reads data.
                objDB.Database.CommandTimeout = dbContextTimeout;
                objDB.Configuration.AutoDetectChangesEnabled = false;
                objDB.Configuration.ValidateOnSaveEnabled = false;

                // This is an inner join. An attribute with no language row is left out, and one
                // with two language rows appears twice, with the same Id and DisplayOrder but each
                // row's name.
                var specifications = objDB.SpecificationAttributes
                               .Join(
                                     objDB.SpecificationAttributeLanguages,
                                     u => u.Id,
                                     x => x.SpecificationAttributeID,
                                     (u, x) => new { u, x }
                                    )
                              .OrderBy(x => x.u.DisplayOrder)
                              .Select(x => new
                              {
                                  Name = x.x.SpecificationName,
                                  DisplayOrder = x.u.DisplayOrder,
                                  Id = x.u.Id
                              }).ToList();
                Repeater_attributesList.DataSource = specifications;
                Repeater_attributesList.DataBind();
            }
        }
    }
}
