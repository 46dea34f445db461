/*
 * Shows admin users a list of product attributes with their names. On the first request the page
 * pulls these from the database and binds them to a repeater. On postbacks it runs no query and
 * does not rebind.
 */
using BelvaNor_Lib;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins.Modules.AttributesOfProduct
{
    public partial class ProductAttributeList : SolmeMex.Bases.BasePage_Admin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // This context is set up and disposed without running any query. FillGrid opens
                // its own context, so these settings do not carry over to it.
                using (var entities = new BelvaNor_Lib.EF.BGEntities())
                {
                    entities.Database.CommandTimeout = dbContextTimeout;
                    entities.Configuration.AutoDetectChangesEnabled = false;
                    entities.Configuration.ValidateOnSaveEnabled = false;
                }
                FillGrid();
            }

        }

        protected void FillGrid()
        {
            using (var entities = new BelvaNor_Lib.EF.BGEntities())
            {
                entities.Database.CommandTimeout = dbContextTimeout;
                entities.Configuration.AutoDetectChangesEnabled = false;
                entities.Configuration.ValidateOnSaveEnabled = false;
                var productAttributes = entities.ProductAttributes;
                var ProductAttributeLanguages = entities.ProductAttributeLanguages;
                // This is an inner join, so an attribute with no language row is left out. An
                // attribute with three language rows appears three times, once per name. ToList
                // runs the query before the context is disposed.
                var _productAttributeList = productAttributes.
                    Join(ProductAttributeLanguages,
                    u => u.Id,
                    x => x.ProductAttributeID,
                     (u, x) => new
                     {
                         Name = x.ProductAttributeName,
                         Id = u.Id,                                             
                     }
                    ).ToList();

                // The repeater's template binds to the Name and Id fields of these anonymous
                // objects.
                Repeater_attributesList.DataSource = _productAttributeList;
                Repeater_attributesList.DataBind();
            }
        }              
    }
}
