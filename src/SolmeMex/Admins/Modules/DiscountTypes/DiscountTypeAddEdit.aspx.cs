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
            if (!this.Page.IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    GetProductAttributeInfo();
                }
            }
        }

        protected void GetProductAttributeInfo()
        {
            using (BGEntities db = new BGEntities())
            {

                if (Request.QueryString["id"] != null)
                {
                    HF_DiscountTypeID.Value = Request.QueryString["id"];
                    var hf_DiscountTypeId = Convert.ToInt32(HF_DiscountTypeID.Value);

                    var Brand = (from d in db.DiscountTypes
                                 where d.DiscountTypeUID == hf_DiscountTypeId
                                 select d).FirstOrDefault();
                    if (Brand == null)
                    {
                        Response.Redirect("/Admins/Modules/DiscountTypes/DiscountTypeList");
                    }

                    TxtDiscountTypeName.Text = Brand.DiscountTypeName.ToString();
                    TxtDiscountTypeBrief.Text = Brand.DiscountTypeBrief.ToString();
                    CH_Active.Checked = Brand.Active;
                    CH_BuyNGetN.Checked = Brand.IsAvailable_BuyN_GetNfree;
                    CH_CouponCode.Checked = Brand.IsAvailableCouponCode;
                    CH_MaximumDiscountedAmount.Checked = Brand.IsAvailable_MaximumDiscountedAmount;
                    CH_MaximumDiscountedQuantity.Checked = Brand.IsAvailable_MaximumDiscountedQuantity;
                    CH_OrderMinimumAmount.Checked = Brand.IsAvailable_OrderMinimumAmount;
                    CH_MinimumDiscountedQuantity.Checked = Brand.IsAvailable_MinimumDiscountedQuantity;
                    CH_OrderSubtotal.Checked = Brand.AppliedToOrderSubTotal;
                    CH_Percentage.Checked = Brand.IsUsePercentage;
                    CH_Shipping.Checked = Brand.AppliedToShipping;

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
                var newPro = new DiscountType();
                if (HF_DiscountTypeID.Value != "")
                {
                    int DiscountType_ID = Convert.ToInt32(HF_DiscountTypeID.Value);

                    newPro = db.DiscountTypes.Where(x => x.DiscountTypeUID == DiscountType_ID).FirstOrDefault();
                    if (newPro == null)
                    {
                        Response.Redirect("/Admins/Modules/DiscountTypes/DiscountTypeList");
                    }
                    newPro.DiscountTypeName = TxtDiscountTypeName.Text;
                    newPro.DiscountTypeBrief = TxtDiscountTypeBrief.Text;

                    newPro.Active = CH_Active.Checked;
                    newPro.IsAvailable_BuyN_GetNfree = CH_BuyNGetN.Checked;
                    newPro.IsAvailableCouponCode = CH_CouponCode.Checked;
                    newPro.IsAvailable_MaximumDiscountedAmount = CH_MaximumDiscountedAmount.Checked;
                    newPro.IsAvailable_MaximumDiscountedQuantity = CH_MaximumDiscountedQuantity.Checked;
                    newPro.IsAvailable_OrderMinimumAmount = CH_OrderMinimumAmount.Checked;
                    newPro.IsAvailable_MinimumDiscountedQuantity = CH_MinimumDiscountedQuantity.Checked;
                    newPro.AppliedToOrderSubTotal = CH_OrderSubtotal.Checked;
                    newPro.IsUsePercentage = CH_Percentage.Checked;
                    newPro.AppliedToShipping = CH_Shipping.Checked;

                    newPro.ModifiedDate = DateTime.UtcNow;

                    db.SaveChanges();

                    Response.Redirect("/Admins/Modules/DiscountTypes/DiscountTypeList");
                }
                else
                {
                    newPro.DiscountTypeName = TxtDiscountTypeName.Text;
                    newPro.DiscountTypeBrief = TxtDiscountTypeBrief.Text;

                    newPro.Active = CH_Active.Checked;
                    newPro.IsAvailable_BuyN_GetNfree = CH_BuyNGetN.Checked;
                    newPro.IsAvailableCouponCode = CH_CouponCode.Checked;
                    newPro.IsAvailable_MaximumDiscountedAmount = CH_MaximumDiscountedAmount.Checked;
                    newPro.IsAvailable_MaximumDiscountedQuantity = CH_MaximumDiscountedQuantity.Checked;
                    newPro.IsAvailable_OrderMinimumAmount = CH_OrderMinimumAmount.Checked;
                    newPro.IsAvailable_MinimumDiscountedQuantity = CH_MinimumDiscountedQuantity.Checked;
                    newPro.AppliedToOrderSubTotal = CH_OrderSubtotal.Checked;
                    newPro.IsUsePercentage = CH_Percentage.Checked;
                    newPro.AppliedToShipping = CH_Shipping.Checked;

                    newPro.AddDate = DateTime.UtcNow;
                    newPro.ModifiedDate = DateTime.UtcNow;

                    db.DiscountTypes.Add(newPro);
                    db.SaveChanges();

                }

                Response.Redirect("/Admins/Modules/DiscountTypes/DiscountTypeList");
            };
        }

        protected void Btn_Delete_Click(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {

                int hf_attributeId = Convert.ToInt32(HF_DiscountTypeID.Value);
                var newPro = new DiscountType();

                newPro = db.DiscountTypes.Where(d => d.DiscountTypeUID == hf_attributeId).FirstOrDefault();

                db.DiscountTypes.Remove(newPro);
                db.SaveChanges();
                Response.Redirect("/Admins/Modules/DiscountTypes/DiscountTypeList");
            }
        }

    }


}
