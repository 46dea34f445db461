/*
 * Code-behind for an admin page that creates or edits a discount record and its related rows
 * through Entity Framework. On first load, Page_Load binds the language repeaters and the
 * dropdowns. When an id query string is present, it also copies the stored discount into the form
 * and shows or hides field groups according to flags on the discount's type; the dropdown and
 * checkbox handlers repeat that show/hide logic on later postbacks. Save either updates the
 * existing record or inserts a new one, rewrites one name/description row per published language,
 * and leaves the discount's key in HF_DiscountID, which the product-list, buy-N/get-N and delete
 * handlers then read. Each method opens and disposes its own BGEntities context, so entities are
 * not carried from one method's context into another.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using BelvaNor_Lib.BL;

namespace NorsaLor.Admins.Modules.Discounts
{
    using Language = BelvaNor_Lib.EF.Language;
    public partial class DiscountAddEdit : System.Web.UI.Page
    {
        /// <summary>
        /// Runs all of its work on the first GET only; on postbacks the controls keep their state
        /// from view state and the event handlers adjust visibility instead.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Must come before the edit path below, because the loop over
                // RepLanguageTapContant.Items finds text boxes only in repeater items that this
                // binding creates.
                FillCurrentLanguage();
               
                  //Fill Limitation Types
                BelvaNor_Lib.BL.References_BL.FillReferencesControl(26, 1, Ddl_TypeLimitation);
                
                FillBuyNGetNDiscount();
                FillDdlCategoryProduct();
                FillDdlDiscountType();
                FillAppliedProducts();
                // Edit mode is chosen by the presence of the id query string; without it the page
                // stays empty and HF_DiscountID stays blank, so a later Save inserts a new
                // discount.
                using (BGEntities context = new BGEntities())
                {
                    if (Request.QueryString["id"] != null)
                    {
                        int DiscountId = Convert.ToInt32(Request.QueryString["id"]);

                        // The type id is read first so the field groups can be shown or hidden
                        // from the DiscountType flags before the form is filled.
                        int DiscountTypeId = context.Discounts.Where(s => s.DiscountUID == DiscountId).Select(s => s.DiscountTypeID).FirstOrDefault();

                        var discountType = context.DiscountTypes.Where(x => x.DiscountTypeUID == DiscountTypeId).FirstOrDefault();
                        UsePercentage.Visible = discountType.IsUsePercentage;
                        UseCouponCode.Visible = discountType.IsAvailableCouponCode;
                        OrderMinimumAmount.Visible = discountType.IsAvailable_OrderMinimumAmount;
                        MaximumDiscountedAmount.Visible = discountType.IsAvailable_MaximumDiscountedAmount;
                        Active.Visible = discountType.Active;
                        FirstOrderOnly.Visible = discountType.IsAvailable_FirstOrder;
                        NotAppliedProductOldPrice.Visible = discountType.IsApplay_ToProductHaveOldPrice;
                        // At this point CH_UsePercentage still holds its markup state, because it
                        // is set from the record only further down; the visibility of AmountValue
                        // is settled again after that assignment.
                        if (!CH_UsePercentage.Checked)
                         {
                            AmountValue.Visible = discountType.AppliedToOrderSubTotal;

                         }


                        // Exactly one of the two buy-N/get-N panels is visible, depending on
                        // whether the type allows that kind of discount.
                        if (discountType.IsAvailable_BuyN_GetNfree)
                        {
                            NotAvailableBuyNGetN.Visible = false;
                            AvailableBuyNGetN.Visible = true;
                        }
                        else
                        {
                            NotAvailableBuyNGetN.Visible = true;
                            AvailableBuyNGetN.Visible = false;

                        }

                        // Storing the id in the hidden field is what makes Save update this record
                        // instead of inserting one on the next postback.
                        HF_DiscountID.Value = Request.QueryString["id"];

                        int hf_discountID = Convert.ToInt32(HF_DiscountID.Value);
                        var discount = context.Discounts.Where(u => u.DiscountUID == hf_discountID).FirstOrDefault();
                        //validate null fields
                        if (discount == null)
                        {
                            // Response.Redirect with one argument ends the response, so the
                            // form-filling code below is not reached for an unknown id.
                            Response.Redirect("/Admins/Modules/Discounts/DiscountList");
                        }

                        // Matches each repeater item to a stored language row by comparing the
                        // item's hidden language id with DiscountLanguageID. Items with no
                        // matching row keep empty text boxes.
                        foreach (RepeaterItem item in RepLanguageTapContant.Items)
                        {
                            HiddenField HF_LanguageID = item.FindControl("HF_LanguageID") as HiddenField;

                            TextBox txtName = item.FindControl("TxtDiscountName") as TextBox;
                            TextBox txtdescription = item.FindControl("TxtDiscountDescription") as TextBox;

                            int language = Convert.ToInt32(HF_LanguageID.Value);

                            foreach (DiscountLanguage discountLanguage in discount.DiscountLanguages)
                            {
                                if (HF_LanguageID.Value == discountLanguage.DiscountLanguageID.ToString())
                                {
                                    txtName.Text = discountLanguage.DiscountName;
                                    txtdescription.Text = discountLanguage.DiscountBrief;

                                }
                            }
                        }

                        Ddl_DiscountType.SelectedValue = Convert.ToString(discount.DiscountTypeID);
                        // Type value "2" gets special handling, repeated in
                        // Ddl_DiscountType_SelectedIndexChanged. The maximum-amount field follows
                        // the percentage checkbox, and the productdiscountlist and
                        // buyngetndiscount anchors are hidden.
                        if (Ddl_DiscountType.SelectedValue == "2")
                        {


                            if (CH_UsePercentage.Checked == true)
                            {
                                MaximumDiscountedAmount.Visible = true;

                            }
                            else
                            {
                                MaximumDiscountedAmount.Visible = false;

                            }



                            productdiscountlist.Visible = false;
                            buyngetndiscount.Visible = false;

                        }



                        // Dates are shown with a three-letter month and times as TimeOfDay strings
                        // such as 14:30:00. Save joins the two text boxes with a space and parses
                        // them back with Convert.ToDateTime.
                        TxtDiscountStartDate.Text =discount.StartDate.ToString("dd-MMM-yyyy");
                        TxtDiscountEndDate.Text = discount.EndDate.ToString("dd-MMM-yyyy");
                        txt_DiscountStartTime.Text = discount.StartDate.TimeOfDay.ToString();
                        txt_DiscountEndTime.Text = discount.EndDate.TimeOfDay.ToString();
                        CH_UsePercentage.Checked = discount.UsePercentage;
                        Txt_PercentageValue.Text = Convert.ToString(discount.DiscountPercentage);
                        CH_Active.Checked = discount.Active;
                        Txt_CouponCode.Text = discount.CouponCode;
                        CH_UseCouponCode.Checked = discount.RequiresCouponCode;
                        Txt_OrderMinimumAmount.Text = Convert.ToString(discount.OrderMinimumAmount);
                        Txt_MaximumDiscountedAmount.Text = Convert.ToString(discount.MaximumDiscountAmount);
                        Txt_LimitationCount.Text = Convert.ToString(discount.LimitationTimes);
                        Ddl_TypeLimitation.SelectedValue = Convert.ToString(discount.DiscountLimitationId);
                        // When the limitation type's value is "122", the count field is hidden.
                        // Ddl_TypeLimitation_SelectedIndexChanged applies the same rule when the
                        // selection changes.
                        if (Ddl_TypeLimitation.SelectedValue == "122")
                        {
                            LimitationCount.Visible = false;
                        }
                        else
                        {
                            LimitationCount.Visible = true;
                        }
                        CH_FirstOrderOnly.Checked = discount.IsFirstOrder;
                        CH_NotAppliedProductOldPrice.Checked = discount.NotApplayToProductHaveOldPrice;
                        Txt_AmountValue.Text = Convert.ToString(discount.DiscountAmount);



                        // Runs after CH_UsePercentage has been set from the record, so this choice
                        // between the amount and percentage fields overrides the one made from the
                        // type flag above. The CssClass replace removes a "hidden" class that may
                        // be on the percentage box.
                        if (CH_UsePercentage.Checked == true)
                        {
                            Txt_PercentageValue.CssClass=  Txt_PercentageValue.CssClass.Replace("control-label hidden", "control-label");
                            AmountValue.Visible = false;
                            PercentageValue.Visible = true;
                        }
                        else
                        {
                            AmountValue.Visible = true;
                            PercentageValue.Visible = false;
                        }



                       
                    }
                }
            }
        }


        /// <summary>
        /// Binds every discount type, then inserts an empty-valued first item.
        /// Ddl_DiscountType_SelectedIndexChanged treats that item as "no type chosen". Save
        /// converts the selected value with Convert.ToInt32, so a real type must be selected before
        /// saving.
        /// </summary>
        protected void FillDdlDiscountType()
        {
            using (BGEntities context = new BGEntities())
            {
                var items = context.DiscountTypes.Select(d => d).ToList();
                Ddl_DiscountType.DataTextField = "DiscountTypeName";
                Ddl_DiscountType.DataValueField = "DiscountTypeUID";
                Ddl_DiscountType.DataSource = items;
                Ddl_DiscountType.DataBind();

                Ddl_DiscountType.Items.Insert(0, new ListItem("--Select---", ""));
            }
        }


        /// <summary>
        /// Binds the same list of published languages to both repeaters, so the tab headers and the
        /// tab contents line up item by item. Save later writes one DiscountLanguage row per
        /// content item.
        /// </summary>
        protected void FillCurrentLanguage()
        {
            using (BGEntities context = new BGEntities())
            {
                List<Language> items = context.Languages.Where(w => w.Published == true).ToList();
                RepLanguageTaps.DataSource = items;
                RepLanguageTaps.DataBind();

                RepLanguageTapContant.DataSource = items;
                RepLanguageTapContant.DataBind();
            }
        }

        /// <summary>
        /// Re-applies the type flags when the admin picks another type on a postback. Choosing the
        /// empty placeholder shows every optional group, and the amount group only while percentage
        /// is unchecked.
        /// </summary>
        protected void Ddl_DiscountType_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {

                if (Ddl_DiscountType.SelectedValue == "")
                {

                    UsePercentage.Visible = true;
                    UseCouponCode.Visible = true;
                    OrderMinimumAmount.Visible = true;
                    MaximumDiscountedAmount.Visible = true;
                    Active.Visible = true;
                    FirstOrderOnly.Visible = true;
                    NotAppliedProductOldPrice.Visible = true;

                    if( CH_UsePercentage.Checked ==false  )
                    {
                        AmountValue.Visible = true;

                    }
                }
                else
                {




                    int DiscountTypeId = Convert.ToInt32(Ddl_DiscountType.SelectedValue);
                    var discountType = context.DiscountTypes.Where(x => x.DiscountTypeUID == DiscountTypeId).FirstOrDefault();
                    UsePercentage.Visible = discountType.IsUsePercentage;
                    UseCouponCode.Visible = discountType.IsAvailableCouponCode;
                    OrderMinimumAmount.Visible = discountType.IsAvailable_OrderMinimumAmount;
                    MaximumDiscountedAmount.Visible = discountType.IsAvailable_MaximumDiscountedAmount;
                    Active.Visible = discountType.Active;
                    FirstOrderOnly.Visible = discountType.IsAvailable_FirstOrder;
                    NotAppliedProductOldPrice.Visible = discountType.IsApplay_ToProductHaveOldPrice;
                    // Unlike Page_Load, this sets the amount group from the type flag alone,
                    // without looking at CH_UsePercentage.
                    AmountValue.Visible = discountType.AppliedToOrderSubTotal;
                    if (Ddl_DiscountType.SelectedValue == "2")
                    {


                        if (CH_UsePercentage.Checked == true)
                        {
                            MaximumDiscountedAmount.Visible = true;

                        }
                        else
                        {
                            MaximumDiscountedAmount.Visible = false;

                        }



                        productdiscountlist.Visible = false;
                        buyngetndiscount.Visible = false;

                    }


                    }

            }
        }


        /// <summary>
        /// Save sets HF_DiscountID in both branches, so after a successful save the page reloads in
        /// edit mode through Page_Load's id path. If Save throws, no redirect happens.
        /// </summary>
        protected void Btn_SaveContinue_Click(object sender, EventArgs e)
        {
            Save();
            if (HF_DiscountID.Value != "")
            {
                Response.Redirect("/Admins/Modules/Discounts/DiscountAddEdit?id=" + HF_DiscountID.Value);
            }
        }

        /// <summary>
        /// The branch is chosen by HF_DiscountID: a value updates that discount, and an empty value
        /// inserts a new one. Optional text fields are copied only when non-empty, so on an update
        /// a cleared box keeps the stored value rather than clearing it.
        /// </summary>
        private void Save()
        {
            using (BGEntities context = new BGEntities())
            {

                if (HF_DiscountID.Value != "")
                {
                    int hf_discountID = Convert.ToInt32(HF_DiscountID.Value);
                    // All language rows of the discount are removed and then recreated from the
                    // repeater below, so the set of rows always mirrors the currently published
                    // languages. Removal and update are committed together by the first
                    // SaveChanges.
                    context.DiscountLanguages.RemoveRange(context.DiscountLanguages.Where(x => x.DiscountID == hf_discountID).ToList());

                    var discount = context.Discounts.Where(u => u.DiscountUID == hf_discountID).FirstOrDefault();



                    discount.DiscountTypeID = Convert.ToInt32(Ddl_DiscountType.SelectedValue);
                    if (TxtDiscountStartDate.Text != "" && txt_DiscountStartTime.Text != "")
                    {
                        discount.StartDate = Convert.ToDateTime(TxtDiscountStartDate.Text + " " + txt_DiscountStartTime.Text);

                    }
                    if (TxtDiscountEndDate.Text != "" && txt_DiscountEndTime.Text != "")
                    {
                        discount.EndDate = Convert.ToDateTime(TxtDiscountEndDate.Text + " " + txt_DiscountEndTime.Text);

                    }
                    discount.UsePercentage = CH_UsePercentage.Checked;
                    if (Txt_PercentageValue.Text != "")
                    {
                        discount.DiscountPercentage = Convert.ToDecimal(Txt_PercentageValue.Text);


                    }
                    discount.Active = CH_Active.Checked;
                    // Counts discounts that already carry the typed coupon code, and the count
                    // includes this record if it already has the code. A match is stored in
                    // HF_DiscountCouponCode for Custom_CouponCode_ServerValidate; the code itself
                    // is saved regardless of the result.
                    if (Txt_CouponCode.Text != "")
                    {
                        var couponcode = Txt_CouponCode.Text; 
                        int couponValidation = context.Discounts.Where(d => d.CouponCode == couponcode).Select(d => d).ToList().Count();
                        if (couponValidation > 0)
                        {

                            HF_DiscountCouponCode.Value = Txt_CouponCode.Text;

                        }
                        else
                        {
                            HF_DiscountCouponCode.Value = "";
                        }
                        
                    }
                    discount.CouponCode = Txt_CouponCode.Text;
                    discount.RequiresCouponCode = CH_UseCouponCode.Checked;
                    if (Txt_OrderMinimumAmount.Text != "")
                    {
                        discount.OrderMinimumAmount = Convert.ToDecimal(Txt_OrderMinimumAmount.Text);

                    }
                    if (Txt_MaximumDiscountedAmount.Text != "")
                    {
                        discount.MaximumDiscountAmount = Convert.ToDecimal(Txt_MaximumDiscountedAmount.Text);

                    }

                    if (Txt_LimitationCount.Text != "")
                    {
                        discount.LimitationTimes = Convert.ToInt32(Txt_LimitationCount.Text);

                    }
                    // Converted without an empty check, so Ddl_TypeLimitation must have a numeric
                    // value selected.
                    discount.DiscountLimitationId = Convert.ToInt32(Ddl_TypeLimitation.SelectedValue);
                    discount.IsFirstOrder = CH_FirstOrderOnly.Checked;
                    discount.NotApplayToProductHaveOldPrice = CH_NotAppliedProductOldPrice.Checked;
                    if (Txt_AmountValue.Text != "")
                    {
                        discount.DiscountAmount = Convert.ToDecimal(Txt_AmountValue.Text);

                    }

                    
                    context.SaveChanges();


                    // Each language row is added and saved one at a time. ModifiedBy is filled
                    // only when a user profile with a username is present; otherwise it is left
                    // unset.
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        DiscountLanguage EntityC = new DiscountLanguage();
                        HiddenField HF_LanguageID = item.FindControl("HF_LanguageID") as HiddenField;

                        TextBox txtName = item.FindControl("TxtDiscountName") as TextBox;
                        TextBox txtdescription = item.FindControl("TxtDiscountDescription") as TextBox;
                        EntityC.DiscountID = discount.DiscountUID;
                        EntityC.DiscountLanguageID = Convert.ToInt32(HF_LanguageID.Value);
                        EntityC.DiscountName = txtName.Text;
                        EntityC.DiscountBrief = txtdescription.Text;
                        EntityC.ModifiedDate = DateTime.Now;
                        if (BelvaNor_Lib.Security.BaseGlobal.UserProfile != null && BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.Username != null)
                        {
                            EntityC.ModifiedBy = BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.Id;
                        }

                        context.DiscountLanguages.Add(EntityC);
                        context.SaveChanges();
                    }

                    // Writes the key back into the hidden field so the caller's redirect, and any
                    // later handler on this page, use the same id.
                    HF_DiscountID.Value = Convert.ToString(discount.DiscountUID);

                }
                else
                {
                    //Save as New Entity
                    Discount Entity = new Discount();
                    Entity.DiscountTypeID = Convert.ToInt32(Ddl_DiscountType.SelectedValue);
                    if (TxtDiscountStartDate.Text != "" && txt_DiscountStartTime.Text != "")
                    {
                        Entity.StartDate = Convert.ToDateTime(TxtDiscountStartDate.Text + " " + txt_DiscountStartTime.Text);

                    }
                    if (TxtDiscountEndDate.Text != "" && txt_DiscountEndTime.Text != "")
                    {
                        Entity.EndDate = Convert.ToDateTime(TxtDiscountEndDate.Text + " " + txt_DiscountEndTime.Text);

                    }

                    Entity.UsePercentage = CH_UsePercentage.Checked;
                    if (Txt_PercentageValue.Text != "")
                    {
                        Entity.DiscountPercentage = Convert.ToDecimal(Txt_PercentageValue.Text);


                    }
                    Entity.Active = CH_Active.Checked;
                    Entity.CouponCode = Txt_CouponCode.Text;
                    // Same duplicate check as in the update branch. A match leaves the code in
                    // HF_DiscountCouponCode so the validator rejects the same value on the next
                    // validated postback.
                    if (Txt_CouponCode.Text != "")
                    {
                        var couponcode = Txt_CouponCode.Text;
                        int couponValidation = context.Discounts.Where(d => d.CouponCode == couponcode).Select(d => d).ToList().Count();
                        if (couponValidation > 0)
                        {

                            HF_DiscountCouponCode.Value = Txt_CouponCode.Text;

                        }
                        else
                        {
                            HF_DiscountCouponCode.Value = "";
                        }

                    }
                    Entity.RequiresCouponCode = CH_UseCouponCode.Checked;
                    if (Txt_OrderMinimumAmount.Text != "")
                    {
                        Entity.OrderMinimumAmount = Convert.ToDecimal(Txt_OrderMinimumAmount.Text);

                    }
                    if (Txt_MaximumDiscountedAmount.Text != "")
                    {
                        Entity.MaximumDiscountAmount = Convert.ToDecimal(Txt_MaximumDiscountedAmount.Text);

                    }

                    if (Txt_LimitationCount.Text != "")
                    {
                        Entity.LimitationTimes = Convert.ToInt32(Txt_LimitationCount.Text);

                    }
                    Entity.DiscountLimitationId = Convert.ToInt32(Ddl_TypeLimitation.SelectedValue);
                    Entity.IsFirstOrder = CH_FirstOrderOnly.Checked;
                    Entity.NotApplayToProductHaveOldPrice = CH_NotAppliedProductOldPrice.Checked;
                    if (Txt_AmountValue.Text != "")
                    {
                        Entity.DiscountAmount = Convert.ToDecimal(Txt_AmountValue.Text);

                    }
                   

                    // SaveChanges puts the database-generated DiscountUID on Entity, which the
                    // language rows below need as their foreign key. This is why the discount is
                    // saved before the loop.
                    context.Discounts.Add(Entity);
                    context.SaveChanges();

                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        DiscountLanguage EntityC = new DiscountLanguage();
                        HiddenField HF_LanguageID = item.FindControl("HF_LanguageID") as HiddenField;

                        TextBox txtName = item.FindControl("TxtDiscountName") as TextBox;
                        TextBox txtdescription = item.FindControl("TxtDiscountDescription") as TextBox;
                        EntityC.DiscountID = Entity.DiscountUID;
                        EntityC.DiscountLanguageID = Convert.ToInt32(HF_LanguageID.Value);
                        EntityC.DiscountName = txtName.Text;
                        EntityC.DiscountBrief = txtdescription.Text;
                        EntityC.AddDate = DateTime.Now;
                        if (BelvaNor_Lib.Security.BaseGlobal.UserProfile != null && BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.Username != null)
                        {
                            EntityC.AddBy = BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.Id;
                        }

                        context.DiscountLanguages.Add(EntityC);
                        context.SaveChanges();
                    }


                    context.SaveChanges();

                 
                    HF_DiscountID.Value = Convert.ToString(Entity.DiscountUID);

                    // Reads the type of the new discount back from the database to toggle the
                    // buy-N/get-N panels. Page_Load does the same in edit mode, and that path is
                    // reached again after the redirect.
                    int DiscountId = Convert.ToInt32(HF_DiscountID.Value);

                    int DiscountTypeId = context.Discounts.Where(s => s.DiscountUID == DiscountId).Select(s => s.DiscountTypeID).FirstOrDefault();

                    var discountType = context.DiscountTypes.Where(x => x.DiscountTypeUID == DiscountTypeId).FirstOrDefault();
                    if (discountType.IsAvailable_BuyN_GetNfree)
                    {
                        NotAvailableBuyNGetN.Visible = false;
                        AvailableBuyNGetN.Visible = true;
                    }
                    else
                    {
                        NotAvailableBuyNGetN.Visible = true;
                        AvailableBuyNGetN.Visible = false;

                    }

                   
                }




            }
        }


        /// <summary>
        /// Fills the category filter with category name rows whose language id is 2, keyed by
        /// CategoryID, plus an empty first item that clears the product list.
        /// </summary>
        protected void FillDdlCategoryProduct()
        {
            using (BGEntities context = new BGEntities())
            { 
                var items = context.CategoryLanguages.Where(d => d.LanguageID == 2).Select(d => d).ToList();
                Ddl_CategoryOfProduct.DataTextField = "CategoryName";
                Ddl_CategoryOfProduct.DataValueField = "CategoryID";
                Ddl_CategoryOfProduct.DataSource = items;
                Ddl_CategoryOfProduct.DataBind();

                Ddl_CategoryOfProduct.Items.Insert(0, new ListItem("--Select---", ""));
            }
        }
        /// <summary>
        /// Rebuilds the left list with the category's products that are not yet linked to the
        /// discount, then rebuilds the right list with those that are. Example: for a category
        /// holding products 10, 11 and 12, with 11 linked, Lst_All gets 10 and 12 and Lst_Selected
        /// gets 11.
        /// </summary>
        protected void Ddl_CategoryOfProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {
                if (Ddl_CategoryOfProduct.SelectedValue == "")
                {
                    
                    // Binding an empty source leaves the list with no products when the
                    // placeholder category is chosen.
                    Lst_All.DataSource = "";
                    Lst_All.DataBind();
                }
                else
                {

                    int category_id = Convert.ToInt32(Ddl_CategoryOfProduct.SelectedValue);

                    // The discount id comes from the query string. On a page opened without id,
                    // Convert.ToInt32 of a null string yields 0, so no product counts as linked.
                    int DiscountId = Convert.ToInt32(Request.QueryString["id"]);

                    var appliedProductIDs = context.Discount_AppliedToProducts.Where(c => c.Discount_Id == DiscountId).Select(c => c.Product.Id).ToList();


                    // The product name is the first name row returned for the product, with no
                    // language filter or ordering.
                    var productList = context.Product_Category_Mapping.Where(pr => pr.CategoryId == category_id && !appliedProductIDs.Contains(pr.ProductId)).Select(pr => new  { ProductName = pr.Product.ProductLanguages.Select(r => r.ProductName).FirstOrDefault(), ProductID = pr.ProductId}).ToList();
                    Lst_All.DataTextField = "ProductName";
                    Lst_All.DataValueField = "ProductID";
                    Lst_All.DataSource = productList;
                    Lst_All.DataBind();

                    FillAppliedProducts();
                }

            }
        }

        /// <summary>
        /// Always clears Lst_Selected first, then refills it only when a category is chosen. The
        /// result is the products of that category linked to the discount from the query string.
        /// </summary>
        protected void FillAppliedProducts()
        {
            using (BGEntities context = new BGEntities())
            {
                Lst_Selected.Items.Clear();

                // The timeout is in seconds. Change detection and validation are turned off
                // because this context only reads.
                context.Database.CommandTimeout = 1200;
                context.Configuration.AutoDetectChangesEnabled = false;
                context.Configuration.ValidateOnSaveEnabled = false;

                if (Ddl_CategoryOfProduct.SelectedValue != "")
                { 
                     
                    int category_id = Convert.ToInt32(Ddl_CategoryOfProduct.SelectedValue);
                    int DiscountId = Convert.ToInt32(Request.QueryString["id"]);
                    // The category's product ids are loaded into memory first; the Contains call
                    // in the next query then runs on the database against that id list.
                    var categoryProductIDs = context.Product_Category_Mapping.Where(pr => pr.CategoryId ==  category_id).Select(pr => pr.ProductId).ToList();

                    var appliedProducts = context.Discount_AppliedToProducts.Where(c => categoryProductIDs.Contains(c.Product_Id) && c.Discount_Id == DiscountId )
                      .Select(c => new
                      {
                          ProductName = c.Product.ProductLanguages.Select(d => d.ProductName).FirstOrDefault(),
                          ProductID = c.Product.Id
                      }).ToList();

                       
                   Lst_Selected.DataTextField = "ProductName";
                    Lst_Selected.DataValueField = "ProductID";
                    Lst_Selected.DataSource = appliedProducts;
                    Lst_Selected.DataBind();

                }



            }
        }

        /// <summary>
        /// Applies the two list boxes to the discount's product links. HF_DiscountID must hold a
        /// saved id, because it is converted without an empty check.
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {
                context.Database.CommandTimeout = 1200;

                int discountID = Convert.ToInt32(HF_DiscountID.Value);


                List<Discount_AppliedToProducts> newAppliedProducts = new List<Discount_AppliedToProducts>();


                //remove products from discount list 

                string notAppliedIdList = Request.Form[Lst_All.UniqueID];
                // Request.Form holds the posted values of the options selected in the left list,
                // joined by commas. Each of those products is unlinked from the discount, and each
                // removal is saved at once.
                Lst_All.Items.Clear();
                if (!string.IsNullOrEmpty(notAppliedIdList))
                {
                    foreach (string item in notAppliedIdList.Split(','))
                    {
                        if (HF_DiscountID.Value != "" && item != "")
                        {
                            int discountid = Convert.ToInt32(HF_DiscountID.Value);
                            int productid = Convert.ToInt32(item);


                            //remove item 
                            var appliedProduct = context.Discount_AppliedToProducts.Where(x => x.Product_Id == productid && x.Discount_Id == discountid).FirstOrDefault();
                            if (appliedProduct != null)
                            {
                                context.Discount_AppliedToProducts.Remove(appliedProduct); context.SaveChanges();
                            }


                        }
                    }
                }




                // Each product posted from the right list is linked unless a link already exists.
                // Example: if "12,15" is posted and 12 is already linked, only 15 is queued. New
                // links are collected and saved together after the loop.
                string appliedIdList = Request.Form[Lst_Selected.UniqueID];
                Lst_Selected.Items.Clear();
                if (!string.IsNullOrEmpty(appliedIdList))
                {

                    foreach (string item in appliedIdList.Split(','))
                    {
                        Discount_AppliedToProducts Discount_AppliedToProductsEntity = new Discount_AppliedToProducts();

                        if (HF_DiscountID.Value != "" && item != "")
                        { 



                            int discountid = Convert.ToInt32(HF_DiscountID.Value);
                            int productid = Convert.ToInt32(item);

                            var appliedProduct = context.Discount_AppliedToProducts.Where(c => c.Discount_Id == discountid && c.Product_Id == productid)
                                .FirstOrDefault();
                            //validate null 
                            if (appliedProduct == null)
                            {

                                Discount_AppliedToProductsEntity.Discount_Id = Convert.ToInt32(HF_DiscountID.Value);
                                Discount_AppliedToProductsEntity.Product_Id = Convert.ToInt32(item);

                                //save data
                 
                                Discount_AppliedToProductsEntity.AddBy = BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.Id;
                                Discount_AppliedToProductsEntity.AddDate = DateTime.Now;
                                newAppliedProducts.Add(Discount_AppliedToProductsEntity);


                            }

                       

                        }
                    }
                }
                context.Discount_AppliedToProducts.AddRange(newAppliedProducts);
                context.SaveChanges();

                // Refreshes the right list from the database. Lst_All stays empty until the
                // category is chosen again.
                FillAppliedProducts();
            }
        }

        /// <summary>
        /// Adds one buy-N/get-N row for the current discount from the two quantity boxes, stamped
        /// with the current UTC time. Both boxes and HF_DiscountID must parse as integers.
        /// </summary>
        protected void Btn_SaveSitting_Click(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {
                Discount_ByNgetN_List entity = new Discount_ByNgetN_List();

                entity.BuyN = Convert.ToInt32(Txt_PurcahseQuantity.Text);
                entity.GetNfree = Convert.ToInt32(Txt_FreeQuantity.Text);
                entity.DiscountID =  Convert.ToInt32(HF_DiscountID.Value);
                entity.AddBy = BelvaNor_Lib.Security.BaseGlobal.UserProfile.UserEntity.Id;
                entity.AddDate = DateTime.UtcNow;
                
                context.Discount_ByNgetN_List.Add(entity);

                context.SaveChanges();

                FillBuyNGetNDiscount();
            }
        }


        /// <summary>
        /// Binds every row of the buy-N/get-N table, whatever discount it belongs to.
        /// </summary>
        protected void FillBuyNGetNDiscount()
        {
            using (BGEntities context = new BGEntities())
            { 
                var buyNGetNList = context.Discount_ByNgetN_List.Select(c => c).ToList();
                Repeater_QuantityLimitationList.DataSource = buyNGetNList;
                Repeater_QuantityLimitationList.DataBind();
            }
        }

        /// <summary>
        /// Switches between the amount and percentage groups. When percentage is checked, the
        /// maximum-amount group is shown only for type "2" and hidden for every other type. When it
        /// is unchecked, only type "2" hides it and other types keep their current state.
        /// </summary>
        protected void CH_UsePercentage_CheckedChanged(object sender, EventArgs e)
        {
            
            
                if (CH_UsePercentage.Checked == true)
                {
                    AmountValue.Visible = false;
                    PercentageValue.Visible = true;
                if (Ddl_DiscountType.SelectedValue == "2")
                {


                    MaximumDiscountedAmount.Visible = true;


                }
                else
                {
                    MaximumDiscountedAmount.Visible = false;

                }

            }
                else
                {
                    AmountValue.Visible = true;
                    PercentageValue.Visible = false;

                    if (Ddl_DiscountType.SelectedValue == "2")
                    {

                    MaximumDiscountedAmount.Visible = false;
                     }

                }



           
        }

        protected void Ddl_TypeLimitation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(Ddl_TypeLimitation.SelectedValue == "122")
            {
                LimitationCount.Visible = false; 
            }
            else
            {
                LimitationCount.Visible = true;
            }
        }

        /// <summary>
        /// Fails validation only when a duplicate code was recorded by an earlier Save and the
        /// entered code equals it. Otherwise IsValid is set to true, or left at its incoming value
        /// when the hidden field is empty.
        /// </summary>
        protected void Custom_CouponCode_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if(HF_DiscountCouponCode.Value != "")
            {
                if (args.Value == HF_DiscountCouponCode.Value)
                {
                    args.IsValid = false;
                }
                else
                {
                    args.IsValid = true;

                }
            }
          

        }

        /// <summary>
        /// The row to delete is identified by its BuyN quantity, taken from the command argument,
        /// together with the discount id from the query string. If two rows share a BuyN value,
        /// only the first one found is removed.
        /// </summary>
        protected void Repeater_QuantityLimitationList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
           if(e.CommandName == "Delete")
            {

                using (BGEntities context = new BGEntities())
                {

                    if (Request.QueryString["id"] != null)
                    {
                        int DiscountId = Convert.ToInt32(Request.QueryString["id"]);
                        int BuyNQty = Convert.ToInt32(e.CommandArgument);

                        var buyNGetN = context.Discount_ByNgetN_List.Where(x => x.BuyN == BuyNQty && x.DiscountID == DiscountId).FirstOrDefault();


                        context.Discount_ByNgetN_List.Remove(buyNGetN);
                        context.SaveChanges();
                        FillBuyNGetNDiscount();
                    }


                }
            }
        }
    }
}
