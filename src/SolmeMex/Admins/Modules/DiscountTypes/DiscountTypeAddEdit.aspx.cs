/*
 * Lets an admin create, edit or delete one discount type row through a BGEntities context. On the
 * first request with an id in the query string, GetDiscountTypeInfo loads that row, stores its id
 * in the HF_DiscountTypeID hidden field and copies its name, brief and flags into the form
 * controls. The postback handlers share that hidden field: BtnSubmit_Click updates the stored row
 * when the field holds an id and inserts a new row when it is empty, and Btn_Delete_Click removes
 * the row it names. Each handler opens its own context and ends by redirecting to the list page.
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

namespace NorsaLor.Admins.Modules.DiscountTypes
{
    public partial class DiscountTypeAddEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading only on the first request stops postbacks from overwriting what the user
            // typed before the submit handler reads the controls.
            if (!this.Page.IsPostBack)
            {
                // Without an id the form stays blank and the hidden field stays empty, which later
                // makes the submit handler insert a new row.
                if (Request.QueryString["id"] != null)
                {
                    GetDiscountTypeInfo();
                }
            }
        }

        protected void GetDiscountTypeInfo()
        {
            using (BGEntities db = new BGEntities())
            {

                if (Request.QueryString["id"] != null)
                {
                    // The hidden field carries the id into later postbacks, where the click
                    // handlers read it instead of the query string; a non-numeric id makes the
                    // conversion below throw FormatException.
                    HF_DiscountTypeID.Value = Request.QueryString["id"];
                    var hf_DiscountTypeId = Convert.ToInt32(HF_DiscountTypeID.Value);

                    var discountType = (from d in db.DiscountTypes
                                 where d.DiscountTypeUID == hf_DiscountTypeId
                                 select d).FirstOrDefault();
                    if (discountType == null)
                    {
                        // Redirect ends the request here, so the assignments below run only when a
                        // matching row was found; for example, id=999 with no row 999 sends the
                        // user back to the list.
                        Response.Redirect("/Admins/Modules/DiscountTypes/DiscountTypeList");
                    }

                    TxtDiscountTypeName.Text = discountType.DiscountTypeName;
                    TxtDiscountTypeBrief.Text = discountType.DiscountTypeBrief;
                    CH_Active.Checked = discountType.Active;
                    CH_BuyNGetN.Checked = discountType.IsAvailable_BuyN_GetNfree;
                    CH_CouponCode.Checked = discountType.IsAvailableCouponCode;
                    CH_MaximumDiscountedAmount.Checked = discountType.IsAvailable_MaximumDiscountedAmount;
                    CH_MaximumDiscountedQuantity.Checked = discountType.IsAvailable_MaximumDiscountedQuantity;
                    CH_OrderMinimumAmount.Checked = discountType.IsAvailable_OrderMinimumAmount;
                    CH_MinimumDiscountedQuantity.Checked = discountType.IsAvailable_MinimumDiscountedQuantity;
                    CH_OrderSubtotal.Checked = discountType.AppliedToOrderSubTotal;
                    CH_Percentage.Checked = discountType.IsUsePercentage;
                    CH_Shipping.Checked = discountType.AppliedToShipping;

                }

                else
                {
                    this.Page.Title = "New Discount Type ";
                    return;
                }
            }

        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {
                var discountType = new DiscountType();
                // An empty hidden field means the page was opened without an id, so the else
                // branch creates a row; any other value selects the update branch.
                if (HF_DiscountTypeID.Value != "")
                {
                    int DiscountType_ID = Convert.ToInt32(HF_DiscountTypeID.Value);

                    discountType = db.DiscountTypes.Where(x => x.DiscountTypeUID == DiscountType_ID).FirstOrDefault();
                    if (discountType == null)
                    {
                        Response.Redirect("/Admins/Modules/DiscountTypes/DiscountTypeList");
                    }
                    // Both branches copy the same two texts and ten flags; a control added to the
                    // form needs an assignment in both branches and in GetDiscountTypeInfo.
                    discountType.DiscountTypeName = TxtDiscountTypeName.Text;
                    discountType.DiscountTypeBrief = TxtDiscountTypeBrief.Text;

                    discountType.Active = CH_Active.Checked;
                    discountType.IsAvailable_BuyN_GetNfree = CH_BuyNGetN.Checked;
                    discountType.IsAvailableCouponCode = CH_CouponCode.Checked;
                    discountType.IsAvailable_MaximumDiscountedAmount = CH_MaximumDiscountedAmount.Checked;
                    discountType.IsAvailable_MaximumDiscountedQuantity = CH_MaximumDiscountedQuantity.Checked;
                    discountType.IsAvailable_OrderMinimumAmount = CH_OrderMinimumAmount.Checked;
                    discountType.IsAvailable_MinimumDiscountedQuantity = CH_MinimumDiscountedQuantity.Checked;
                    discountType.AppliedToOrderSubTotal = CH_OrderSubtotal.Checked;
                    discountType.IsUsePercentage = CH_Percentage.Checked;
                    discountType.AppliedToShipping = CH_Shipping.Checked;

                    // Only ModifiedDate changes on update, so AddDate keeps its first value; both
                    // times are stored in UTC.
                    discountType.ModifiedDate = DateTime.UtcNow;

                    db.SaveChanges();

                    // This redirect ends the update path, so the redirect after the if/else runs
                    // only after an insert.
                    Response.Redirect("/Admins/Modules/DiscountTypes/DiscountTypeList");
                }
                else
                {
                    discountType.DiscountTypeName = TxtDiscountTypeName.Text;
                    discountType.DiscountTypeBrief = TxtDiscountTypeBrief.Text;

                    discountType.Active = CH_Active.Checked;
                    discountType.IsAvailable_BuyN_GetNfree = CH_BuyNGetN.Checked;
                    discountType.IsAvailableCouponCode = CH_CouponCode.Checked;
                    discountType.IsAvailable_MaximumDiscountedAmount = CH_MaximumDiscountedAmount.Checked;
                    discountType.IsAvailable_MaximumDiscountedQuantity = CH_MaximumDiscountedQuantity.Checked;
                    discountType.IsAvailable_OrderMinimumAmount = CH_OrderMinimumAmount.Checked;
                    discountType.IsAvailable_MinimumDiscountedQuantity = CH_MinimumDiscountedQuantity.Checked;
                    discountType.AppliedToOrderSubTotal = CH_OrderSubtotal.Checked;
                    discountType.IsUsePercentage = CH_Percentage.Checked;
                    discountType.AppliedToShipping = CH_Shipping.Checked;

                    discountType.AddDate = DateTime.UtcNow;
                    discountType.ModifiedDate = DateTime.UtcNow;

                    // Add attaches the new entity to the context so that SaveChanges inserts it.
                    db.DiscountTypes.Add(discountType);
                    db.SaveChanges();

                }

                Response.Redirect("/Admins/Modules/DiscountTypes/DiscountTypeList");
            };
        }

        protected void Btn_Delete_Click(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {

                // Expects the hidden field to hold an id, which is set only when the page was
                // opened with ?id=; the row is looked up again in this request's context so that
                // Remove acts on a tracked entity.
                int hf_discountTypeId = Convert.ToInt32(HF_DiscountTypeID.Value);
                var discountType = db.DiscountTypes.Where(d => d.DiscountTypeUID == hf_discountTypeId).FirstOrDefault();

                db.DiscountTypes.Remove(discountType);
                db.SaveChanges();
                Response.Redirect("/Admins/Modules/DiscountTypes/DiscountTypeList");
            }
        }

    }


}
