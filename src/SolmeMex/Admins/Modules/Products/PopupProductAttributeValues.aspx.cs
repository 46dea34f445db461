/*
 * Popup page that manages the list of values belonging to one product-attribute mapping, whose id
 * comes from the "id" query string. On first load it stores that id in a hidden field, decides
 * whether colour input is offered, binds the values and prepares an empty form.
 * HF_AttributeValueID sets the mode: when empty, Save inserts a new value; when the Edit command
 * has set it, Save updates that row. Each handler opens its own short-lived BGEntities context and
 * rebinds the repeater after any change.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins.Modules.Products
{
    public partial class PopupProductAttributeValues : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; on postbacks the hidden mapping id and form
            // values come back with the page, and the handlers rebind the list themselves.
            if (IsPostBack) return;
            HF_ProductAttributeMappingId.Value = Request.QueryString["id"];
            // The colour panel is shown only when the mapping's AttributeControlTypeId equals 5,
            // and Save reads this visibility on later postbacks to decide whether to store
            // TxtColor.
            using (BGEntities db = new BGEntities())
                Panel_Color.Visible = db.Product_ProductAttribute_Mapping.Find(Convert.ToInt32(HF_ProductAttributeMappingId.Value)).AttributeControlTypeId == 5;
            FillProductAttribute();
            // Must follow FillProductAttribute, because ResetAttribute counts the freshly bound
            // repeater items.
            ResetAttribute();
        }

        private void FillProductAttribute()
        {
            using (BGEntities db = new BGEntities())
            {
                int hf_productAttrMapId = Convert.ToInt32(HF_ProductAttributeMappingId.Value);
                // Projects only the columns the repeater shows, sorted ascending by DisplayOrder.
                var attributeValues = db.ProductAttributeValues.Where(c => c.ProductAttributeMappingId == hf_productAttrMapId).OrderBy(c => c.DisplayOrder).Select(c => new
                {
                    c.Id,
                    c.ProductAttributeMappingId,
                    c.Name,
                    c.ColorSquaresRgb,
                    c.DisplayOrder
                }).ToList();

                RepeaterAttributeValue.DataSource = attributeValues;
                RepeaterAttributeValue.DataBind();
            }
        }
        private void ResetAttribute()
        {
            // Clearing the id switches Save back to insert mode.
            HF_AttributeValueID.Value = "";
            TxtValueName.Text = "";
            // Suggests the next position after the bound rows: with 3 values listed, the box gets
            // 4. Items.Count reflects the last DataBind, so this must run after
            // FillProductAttribute.
            int NewDisplayOrder = RepeaterAttributeValue.Items.Count + 1;
            TxtattributeDisplayOrder.Text = Convert.ToString(NewDisplayOrder);
        }

        protected void RepeaterAttributeValue_ItemCommand1(object source, RepeaterCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Edit":
                    {
                        using (BGEntities db = new BGEntities())
                        {
                            // Storing the row id makes the next Save update this value instead of
                            // inserting, and the form is then filled from the database row.
                            HF_AttributeValueID.Value = Convert.ToString(e.CommandArgument);
                            int hf_attrValueID = Convert.ToInt32(HF_AttributeValueID.Value);
                            ProductAttributeValue attributeValue = db.ProductAttributeValues.Where(p => p.Id == hf_attrValueID).FirstOrDefault();
                            TxtValueName.Text = attributeValue.Name;
                            TxtColor.Text = attributeValue.ColorSquaresRgb;
                            TxtattributeDisplayOrder.Text = Convert.ToString(attributeValue.DisplayOrder);
                        }
                        break;
                    }
                case "Delete":
                    {
                        using (BGEntities db = new BGEntities())
                        {
                            int id = Convert.ToInt32(e.CommandArgument);
                            ProductAttributeValue attributeValue = db.ProductAttributeValues.Where(p => p.Id == id).FirstOrDefault();
                            db.ProductAttributeValues.Remove(attributeValue);
                            db.SaveChanges();
                            // Rebinds the list so the deleted value no longer appears.
                            FillProductAttribute();
                        }
                        break;
                    }
            }
        }

        protected void BtnSaveAttribute_Click1(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {
                //Add
                if (HF_AttributeValueID.Value == "")
                {
                    // Insert path: the new row is tied to the mapping taken from the query string
                    // on first load.
                    ProductAttributeValue pav = new ProductAttributeValue();
                    pav.ProductAttributeMappingId = Convert.ToInt32(HF_ProductAttributeMappingId.Value);
                    pav.Name = TxtValueName.Text;
                    // Colour is stored only when the panel was shown; otherwise ColorSquaresRgb is
                    // left unset.
                    if (Panel_Color.Visible)
                    {
                        pav.ColorSquaresRgb = TxtColor.Text;
                    }
                    // The display order must parse as an integer, since Convert.ToInt32 throws on
                    // other text.
                    pav.DisplayOrder = Convert.ToInt32(TxtattributeDisplayOrder.Text);
                    db.ProductAttributeValues.Add(pav);
                    db.SaveChanges();
                    FillProductAttribute();
                    ResetAttribute();
                }
                //Edit
                else
                {
                    ProductAttributeValue pav = new ProductAttributeValue();
                    int hf_attrValueID = Convert.ToInt32(HF_AttributeValueID.Value);
                    // Loads the tracked row so that the assignments below are written as an update
                    // by SaveChanges.
                    pav = db.ProductAttributeValues.Where(p => p.Id == hf_attrValueID).FirstOrDefault();
                    pav.ProductAttributeMappingId = Convert.ToInt32(HF_ProductAttributeMappingId.Value);
                    pav.Name = TxtValueName.Text;
                    // When the panel is hidden, the row keeps its existing colour.
                    if (Panel_Color.Visible)
                    {
                        pav.ColorSquaresRgb = TxtColor.Text;
                    }
                    pav.DisplayOrder = Convert.ToInt32(TxtattributeDisplayOrder.Text);
                    db.SaveChanges();
                    FillProductAttribute();
                    // Leaves edit mode and suggests the next display order from the refreshed
                    // list.
                    ResetAttribute();
                }
            }
        }

        protected void BtnCancelAttribute_Click1(object sender, EventArgs e)
        {
            // Only resets the form: nothing is saved and the list is not rebound.
            ResetAttribute();
        }
    }
}
