/*
 * Builds a product detail page from the route value ID and handles its cart, wishlist, quantity
 * and review actions. On the first request, Page_Load binds the picture, attribute,
 * related-product and review repeaters and fills hidden fields with product data. It also adds
 * canonical, Open Graph and product meta tags to the page head and increments the product's
 * visitor counter. Postback handlers add the product to a cart or wishlist for a signed-in
 * profile, for a guest known by the LoginAsGuest cookie, or for a newly created guest customer.
 * Each method opens its own BGEntities context. Most re-read the route ID into HfProductID, which
 * is the state the load and postback paths share.
 */
using AjaxControlToolkit;
using BelvaNor_Lib;
using BelvaNor_Lib.BL;
using BelvaNor_Lib.Controllers;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Models;
using BelvaNor_Lib.Utilities;
using Newtonsoft.Json;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using static BelvaNor_Lib.BL.Customer_BL;
using static BelvaNor_Lib.Customers.Customer;

namespace SolmeMex.Language.En.ProductDetailsArea {
    public class ProductDetails : System.Web.UI.Page {
        protected Label LblHeaderLink;
        protected Repeater Repeater_ProductImg;
        protected Repeater Repeater_ProductThumbImg;
        protected Repeater Repeater_Attributes;
        protected TextBox TxtQty;
        protected LinkButton Btn_AddToshoppingCart;
        protected Label LblReviewProductName;
        protected Repeater Rptr_ReviewRate;
        protected Rating RatingProduct;
        protected TextBox TxtCommentRate;
        protected LinkButton Btn_RatingStars;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected Repeater Repeater_RelatedProduct;
        /// <summary>
        /// Holds the current product id as text. It is written from the route by the fill methods
        /// and read back by GetCounterVisitor and the click handlers.
        /// </summary>
        protected HiddenField HfProductID;
        protected HiddenField HF_ProductName;
        /// <summary>
        /// These hidden fields carry product values filled by FillProductInfo on first load and
        /// kept across postbacks by view state.
        /// </summary>
        protected HiddenField HF_Price;
        protected HiddenField HF_OldPrice;
        protected HiddenField HF_StockQuantity;
        protected HiddenField HF_Sku;
        protected HiddenField HF_ShortDescription;
        protected HiddenField HF_FullDescription;
        protected HiddenField HF_CategoryID;
        protected HiddenField HF_CategoryName;
        protected HiddenField HF_SizeGuideImg;
        protected HiddenField HF_SecurityStamp;

        /// <summary>
        /// All binding happens only on the first request. On postbacks the repeaters and hidden
        /// fields are rebuilt from view state, so the click handlers can still read the bound rows.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e) {
            if (!IsPostBack) {
                // With no ID route value the null-conditional yields null, which passes this test,
                // so the inner null test is what filters out a missing ID. An empty string is
                // filtered here.
                if (Page.RouteData.Values["ID"]?.ToString() != "") {
                    if (Page.RouteData.Values["ID"]?.ToString() != null) {
                        HfProductID.Value = Page.RouteData.Values["ID"].ToString();
                    
                        // FillAttributes must bind Repeater_Attributes before the loop below walks
                        // its items. GetCounterVisitor relies on HfProductID already being set by
                        // the earlier fill calls.
                        FillProductImage();
                        FillAttributes();
                        FillProductInfo();
                        GetHeaderWord();
                        FillRelatedProductList();
                        FillReviewRate();
                        Getdata();
                        GetCounterVisitor();
                    }
                }
                // This loop sits outside the ID checks. When nothing was bound,
                // Repeater_Attributes has no items and the loop does nothing. Each attribute row
                // template is expected to contain a Repeater_ColorAttr.
                foreach (RepeaterItem item in Repeater_Attributes.Items) {
                    var innerRepeater = (item.FindControl("Repeater_ColorAttr") as Repeater);
                    foreach (RepeaterItem item2 in innerRepeater.Items) {
                        var rdb = (RadioButton)item2.FindControl("RadioButtonColor");
                        // The compared client ID is the generated ID of the RadioButtonColor in
                        // row 0 of the inner repeater inside row 0 of the outer repeater. Only
                        // that first colour option of the first attribute row starts checked.
                        if (rdb.ClientID == "ContentPlaceHolder1_Repeater_Attributes_Repeater_ColorAttr_0_RadioButtonColor_0") {
                            rdb.Checked = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the stored counter, loads the product row, bumps the counter and saves it in one
        /// context. An empty HfProductID makes the lookups use id 0.
        /// </summary>
        private void GetCounterVisitor() {
            using (BGEntities entity = new BGEntities()) {
                var productId = 0;
                if (HfProductID.Value != "") {
                    productId = Convert.ToInt32(HfProductID.Value);
                }
                var visitorCounter = entity.Products.Where(d => d.Id == productId).Select(d => d.VisitorCounter).FirstOrDefault();
                var product = entity.Products.Where(d => d.Id == productId).FirstOrDefault();
                // Null and 0 both become 1, and any other value grows by one. For example, a
                // stored 41 is saved as 42.
                visitorCounter = (visitorCounter == 0 || visitorCounter == null) ? 1 : visitorCounter + 1;
                product.VisitorCounter = visitorCounter;
                entity.SaveChanges();

            }
        }
        /// <summary>
        /// Adds SEO and Open Graph tags to the page head for the product taken from the route ID.
        /// The product is fetched through Product_BL with the same arguments that FillProductInfo
        /// uses.
        /// </summary>
        private void Getdata() {
            if (!this.Page.IsPostBack) {
                using (BGEntities entity = new BGEntities()) {
                    string urlScheme = Request.Url.Scheme;
                    string urlAuthority = Request.Url.Authority;
                    HfProductID.Value = Page.RouteData.Values["ID"].ToString();
                    int hf_productId = Convert.ToInt32(HfProductID.Value);
                    var Model = Product_BL.GetProductEntity(hf_productId, 2, -1);
                    // Takes the published picture with the lowest PhotoOrderBy. This is the same
                    // ordering FillProductImage uses, so og:image matches the first gallery image.
                    var mainPicture = (from c in entity.ProductPictures.Where(c => c.Publish == true && c.ProductID == hf_productId).OrderBy(c => c.PhotoOrderBy) select c).FirstOrDefault();
                    this.Page.Title = Model.ProductName;
                    this.Page.MetaKeywords = Model.ShortDescription;
                    // ShortDescription feeds both the keywords and the description. og:description
                    // below reuses MetaKeywords, so it carries the same text.
                    this.Page.MetaDescription = Model.ShortDescription;

                    //add html tags og:title
                    var myHead = this.Page.Header;

                    var metaCanonical = new HtmlLink();
                    metaCanonical.Attributes.Add("rel", "canonical");
                    // The canonical link is the full requested URI, including any query string.
                    metaCanonical.Href = this.Page.Request.Url.AbsoluteUri;
                    myHead.Controls.Add(metaCanonical);

                    var metaTitle = new HtmlMeta();
                    metaTitle.Attributes.Add("property", "og:title"); metaTitle.Content = Model.ProductName;
                    myHead.Controls.Add(metaTitle);

                    var metaType = new HtmlMeta();
                    metaType.Attributes.Add("property", "og:type"); metaType.Content = "product";
                    myHead.Controls.Add(metaType);

                    var metaDescription = new HtmlMeta();
                    metaDescription.Attributes.Add("property", "og:description"); metaDescription.Content = this.Page.MetaKeywords;
                    myHead.Controls.Add(metaDescription);

                    var metaUrl = new HtmlMeta();
                    metaUrl.Attributes.Add("property", "og:url"); metaUrl.Content = this.Page.Request.Url.AbsoluteUri;
                    myHead.Controls.Add(metaUrl);

                    var metaImage = new HtmlMeta();
                    metaImage.Attributes.Add("property", "og:image"); metaImage.Content = "" + urlScheme + "://" + urlAuthority + "" + mainPicture?.PhotoURL + "";
                    myHead.Controls.Add(metaImage);

                    var metaId = new HtmlMeta();
                    // ProductUID is reused below for og:id, retailer_item_id, item_group_id and
                    // the itemprop productID.
                    metaId.Attributes.Add("property", "og:id"); metaId.Content = Convert.ToString(Model.ProductUID);
                    myHead.Controls.Add(metaId);

                    var productBrand = new HtmlMeta();
                    productBrand.Attributes.Add("property", "product:brand"); productBrand.Content = Model.BrandName;
                    myHead.Controls.Add(productBrand);

                    var productAvailability = new HtmlMeta();
                    // Availability is a fixed value here and is not derived from StockQuantity.
                    productAvailability.Attributes.Add("property", "product:availability"); productAvailability.Content = "in stock";
                    myHead.Controls.Add(productAvailability);

                    var productCondition = new HtmlMeta();
                    // MarkAsNew gives "new". Otherwise the condition tag is emitted with empty
                    // content.
                    productCondition.Attributes.Add("property", "product:condition"); productCondition.Content = (Model.MarkAsNew) ? "new" : "";
                    myHead.Controls.Add(productCondition);

                    var productPriceAmount = new HtmlMeta();
                    productPriceAmount.Attributes.Add("property", "product:price:amount"); productPriceAmount.Content = Convert.ToString(Model.Price);
                    myHead.Controls.Add(productPriceAmount);

                    var productPriceCurrency = new HtmlMeta();
                    productPriceCurrency.Attributes.Add("property", "product:price:currency"); productPriceCurrency.Content = "EGP";
                    myHead.Controls.Add(productPriceCurrency);

                    var productRetailerId = new HtmlMeta();
                    productRetailerId.Attributes.Add("property", "product:retailer_item_id"); productRetailerId.Content = Convert.ToString(Model.ProductUID);
                    myHead.Controls.Add(productRetailerId);

                    var productDataId = new HtmlMeta();
                    productDataId.Attributes.Add("property", "product:item_group_id"); productDataId.Content = Convert.ToString(Model.ProductUID);
                    myHead.Controls.Add(productDataId);

                    var productCategoryId = new HtmlMeta();
                    // Only the first category name of the product is used.
                    productCategoryId.Attributes.Add("property", "product:google_product_category"); productCategoryId.Content = Convert.ToString(Model.ProductCategoryList.Select(r => r.CategoryName).FirstOrDefault());
                    myHead.Controls.Add(productCategoryId);

                    var seoProductId = new HtmlMeta();
                    seoProductId.Attributes.Add("itemprop", "productID"); seoProductId.Content = Convert.ToString(Model.ProductUID);
                    myHead.Controls.Add(seoProductId);


                }
            }
        }
        protected void GetHeaderWord() {
            // Label.Text renders without encoding, so the route's ProductName segment is
            // HTML-encoded before it is shown.
            LblHeaderLink.Text = HttpUtility.HtmlEncode(Page.RouteData.Values["ProductName"].ToString());
        }
        /// <summary>
        /// Binds the main and thumbnail repeaters to one ordered list of published pictures, so
        /// thumbnail i and main image i are the same photo.
        /// </summary>
        protected void FillProductImage() {
            using (BGEntities entity = new BGEntities()) {
                HfProductID.Value = Page.RouteData.Values["ID"].ToString();
                int hf_productId = Convert.ToInt32(HfProductID.Value);
                List<ProductPicture> pictures = (from c in entity.ProductPictures.Where(c => c.Publish == true && c.ProductID == hf_productId).OrderBy(c => c.PhotoOrderBy) select c).ToList();
                // With no published pictures, neither repeater is bound and both render no items.
                if (pictures.Count > 0) {
                    Repeater_ProductImg.DataSource = pictures; Repeater_ProductImg.DataBind();
                    Repeater_ProductThumbImg.DataSource = pictures; Repeater_ProductThumbImg.DataBind();
                }
            }
        }
        /// <summary>
        /// Binds one repeater row per attribute mapping of the product, in DisplayOrder. Each row
        /// template reads the projected members.
        /// </summary>
        private void FillAttributes() {
            using (BGEntities entity = new BGEntities()) {
                HfProductID.Value = Page.RouteData.Values["ID"].ToString();
                int hf_productId = Convert.ToInt32(HfProductID.Value);
                var attributeMappings = entity.Product_ProductAttribute_Mapping.Where(c => c.ProductId == hf_productId).OrderBy(c => c.DisplayOrder);
                // ToList runs the query while the context is still open. The anonymous projection
                // keeps only what the rows need.
                var attributeList = (from c in attributeMappings
                                           select new {
                                               // Takes the first language entry of the attribute
                                               // name. This yields null when the attribute has
                                               // none.
                                               AttributeName = c.ProductAttribute.ProductAttributeLanguages.Select(n => n.ProductAttributeName).FirstOrDefault(),
                                               TextPrompt = c.TextPrompt,
                                               AttributeControlTypeId = c.AttributeControlTypeId,
                                               Pro_ProAttrMap_Id = c.Id,
                                               ProductAttributeId = c.ProductAttributeId
                                           }).ToList();
                Repeater_Attributes.DataSource = attributeList;
                Repeater_Attributes.DataBind();
            }
        }
        /// <summary>
        /// Copies product values into the hidden fields, using the same Product_BL lookup as
        /// Getdata.
        /// </summary>
        protected void FillProductInfo() {
            using (BGEntities context = new BGEntities()) {
                HfProductID.Value = Page.RouteData.Values["ID"].ToString();
                var Model = Product_BL.GetProductEntity(Convert.ToInt32(HfProductID.Value), 2, -1);
                HF_ProductName.Value = Model.ProductName;
                // Price is formatted with two decimals, so 12.5 becomes "12.50". OldPrice uses the
                // default ToString format.
                HF_Price.Value = Model.Price.ToString("0.00");
                HF_OldPrice.Value = Model.OldPrice.ToString();
                HF_ShortDescription.Value = Model.ShortDescription;
                HF_StockQuantity.Value = Model.StockQuantity.ToString();
                HF_Sku.Value = Model.Sku.ToString();
                HF_FullDescription.Value = Model.FullDescription.ToString();
                HF_CategoryName.Value = Convert.ToString(Model.ProductCategoryList.Select(k => k.CategoryName).FirstOrDefault());
            }
        }
        /// <summary>
        /// Lists products linked from this one in RelatedProducts, where ProductId1 is this product
        /// and ProductId2 is the related one.
        /// </summary>
        private void FillRelatedProductList() {
            using (BGEntities entity = new BGEntities()) {
                HfProductID.Value = Page.RouteData.Values["ID"].ToString();
                int hf_ProductId = Convert.ToInt32(HfProductID.Value);
                var ProdRelated = entity.RelatedProducts.Where(pc => pc.ProductId1 == hf_ProductId).Select(pc => pc.ProductId2);
                // Related products are reached through their category mappings. A product with no
                // category mapping is not listed, and one in several categories yields one row per
                // mapping.
                var ProdList = entity.Product_Category_Mapping.Where(x => ProdRelated.Contains(x.ProductId));
                Repeater_RelatedProduct.DataSource = ProdList
                        .Select(p => new {
                            ProductName = p.Product.ProductLanguages.Select(s => s.ProductName).FirstOrDefault(),
                            ProductPrice = p.Product.Price,
                            OldPrice = p.Product.OldPrice,
                            ProductId = p.Product.Id,
                            MarkNew = p.Product.MarkAsNew,
                            MainImage = p.Product.ProductPictures.OrderBy(w => w.PhotoOrderBy).Select(w => w.PhotoURL).FirstOrDefault() ?? p.Product.ProductPictures.Select(s => s.PhotoName).FirstOrDefault(),
                        }).ToList().Distinct();

                Repeater_RelatedProduct.DataBind();
            }
        }
        /// <summary>
        /// Walks ParentCategoryId links upward from the given category until a parent is not found
        /// or a category is Deleted. It then reverses the list so the root comes first. For
        /// example, Shoes under Men under no parent gives [Men, Shoes]. A deleted ancestor ends the
        /// walk, so neither it nor anything above it appears.
        /// </summary>
        public static IList<Category> GetCategoryBreadCrumb(Category category, IList<Category> allCategories) {
            if (category == null)
                throw new ArgumentNullException("category");
            var result = new List<Category>();
            var alreadyProcessedCategoryIds = new List<int>();
            while (category != null &&
                !category.Deleted) {
                result.Add(category);
                alreadyProcessedCategoryIds.Add(category.Id);
                category = allCategories.Where(c => c.Id == category.ParentCategoryId).FirstOrDefault();
            }
            result.Reverse();
            return result;
        }
        /// <summary>
        /// Appends every descendant of PageID to categoriesHierarchy depth-first, with each level's
        /// children ordered by DisplayOrder. PageID itself is not added. For example, root 1 with
        /// children A and B, where A has child C, appends A, C, B.
        /// </summary>
        private void PopulateSublistItem2(int PageID, List<Category> categoriesHierarchy, IList<Category> allCategories) {
            var listItems = allCategories.Where(x => x.ParentCategoryId == PageID).OrderBy(o => o.DisplayOrder).ToList();
            foreach (var item in listItems) {
                categoriesHierarchy.Add(item);
                PopulateSublistItem2(item.Id, categoriesHierarchy, allCategories);
            }
        }
        /// <summary>
        /// Returns the values of attribute mapping ID only when the row's control type equals the
        /// requested Type. Otherwise it returns null. For example, Type 1 with
        /// AttributeControlTypeId 5 gives null.
        /// </summary>
        public IEnumerable GetAttributeValues(int Type, int AttributeControlTypeId, int ID) {
            using (BGEntities entity = new BGEntities()) {
                if (AttributeControlTypeId == Type) {
                    // ToList materialises the values before the using block disposes the context
                    // that the query depends on.
                    return entity.ProductAttributeValues.Where(c => c.ProductAttributeMappingId == ID && c.Product_ProductAttribute_Mapping.AttributeControlTypeId == AttributeControlTypeId).OrderBy(c => c.DisplayOrder).ToList();
                }
                else { return null; }
            }
        }


        /// <summary>
        /// Adds the product with quantity 1, type 0 and an empty attribute string. It does this for
        /// the signed-in profile, the guest id from the cookie, or a newly created guest customer,
        /// in that order of preference.
        /// </summary>
        protected void Btn_AddToWishlist_Click(object sender, System.EventArgs e) {
            using (BGEntities entity = new BGEntities()) {

                var cookie_guest = Request.Cookies["LoginAsGuest"];
                // The guest id is read only when the LoginAsGuest cookie exists. Otherwise it
                // stays 0 and is not used.
                int guestId = cookie_guest != null ? Convert.ToInt32(cookie_guest["GuestID"].ToString()) : 0;

                if (BelvaNorFrontContext.UserFrontProfile != null) {
                    var value = Customer_BL.AddToShopingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, 0, Convert.ToInt32(HfProductID.Value), 1, "");
                    // AddToShopingCart returning -1 is treated as failure. Any other value leads
                    // to the wishlist redirect.
                    if (value != -1) {
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Product add to your wishlist');", true);
                        Response.Redirect("/Language/En/Customers/Wishlist");
                    }
                    else { this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Oops , an error when add Product to your wishlist');", true); }
                }
                else if (cookie_guest != null) {
                    var value = Customer_BL.AddToShopingCart(guestId, 0, Convert.ToInt32(HfProductID.Value), 1, "");
                    if (value != -1) {
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Product add to your wishlist');", true);
                        Response.Redirect("/Language/En/Customers/Wishlist");
                    }
                    else { this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Oops , an error when add Product to your wishlist');", true); }
                }
                else {
                    Customer Cst = new Customer();
                    Customer_CustomerRole_Mapping role = new Customer_CustomerRole_Mapping();
                    //guest login 
                    if (cookie_guest == null) {
                        // Eight characters are drawn from these 62 letters and digits to form the
                        // guest username.
                        string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
                        char[] stringChars = new char[8];
                        Random random = new Random();

                        for (int i = 0; i < stringChars.Length; i++) {
                            stringChars[i] = chars[random.Next(chars.Length)];
                        }
                        string finalString = new String(stringChars);
                        Cst.CustomerGuid = Guid.NewGuid();
                        Cst.CreatedOnUtc = DateTime.UtcNow;
                        Cst.LastLoginDateUtc = DateTime.UtcNow;
                        Cst.DateOfBirth = default(DateTime);
                        Cst.LastActivityDateUtc = DateTime.UtcNow;
                        Cst.Active = true;
                        Cst.IsAdmin = false;
                        Cst.IsGuest = true;
                        Cst.Username = finalString + "@guest.example";
                        Cst.ChangePassNextLogin = false;
                        Cst.BrandID = 0;


                        // The customer and its role mapping are saved together in one SaveChanges
                        // call.
                        entity.Customers.Add(Cst);
                        role.Customer_Id = Cst.Id;
                        role.CustomerRole_Id = (int)CustomerRoleEnum.Customer;
                        entity.Customer_CustomerRole_Mapping.Add(role);
                        entity.SaveChanges();

                        // The cookie stores the new guest's id and GUID for five years. Later
                        // requests then take the cookie_guest branch and reuse this customer.
                        HttpCookie myCookie = new HttpCookie("LoginAsGuest");
                        myCookie["GuestID"] = System.Convert.ToString(Cst.Id);
                        myCookie["GuestKey"] = System.Convert.ToString(Cst.CustomerGuid);
                        myCookie.Expires = DateTime.Now.AddYears(5);
                        Response.Cookies.Add(myCookie);

                        int hfPro_id = Convert.ToInt32(HfProductID.Value);
                        createStillLoginCookie(Cst.Username, Cst.Password);

                        // The route ID is the product id, so this is 0 only if the route carried
                        // "0".
                        if (hfPro_id != 0) {
                            var value = Customer_BL.AddToShopingCart(Cst.Id, 0, Convert.ToInt32(HfProductID.Value), 1, "");
                            if (value != -1) {
                                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Product add to your wishlist');", true);
                                Response.Redirect("/Language/En/Customers/Wishlist");
                            }
                            else { this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Oops , an error when add Product to your wishlist');", true); }
                        }
                        else {
                            Response.Redirect("/Language/En/ShopProducts/Shop");
                        }

                    }
                    // Response.Redirect ends the response, so these lines run only when no
                    // redirect happened above, that is, when the add returned -1.
                    Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                    Response.Redirect("/Language/En/Customers/CustomerLogin");
                }
            }

        }
        /// <summary>
        /// Reads the visitor's choice from every attribute row into one entry per row. A row with
        /// nothing chosen still yields an entry with only its id and name set.
        /// </summary>
        protected List<ShoppingCartItemAttributes> GetSelectedAttributes() {
            List<ShoppingCartItemAttributes> list = new List<ShoppingCartItemAttributes>();
            using (BGEntities entity = new BGEntities()) {
                foreach (RepeaterItem item in Repeater_Attributes.Items) {
                    ShoppingCartItemAttributes attr = new ShoppingCartItemAttributes();
                    var Hf_Pro_ProAttrMap_Id = (HiddenField)item.FindControl("HF_ProductAttribute_MappingID");
                    var HF_ProductAttributeId = (HiddenField)item.FindControl("HF_ProductAttributeId");
                    var HF_AttributeName = (HiddenField)item.FindControl("HF_AttributeName");
                    var HF_AttributeControlTypeId = (HiddenField)item.FindControl("HF_AttributeControlTypeId");

                    attr.attributeId = Convert.ToInt32(HF_ProductAttributeId.Value);
                    attr.attributeName = HF_AttributeName.Value;
                    // The control type id chooses which control in the row holds the choice. A
                    // type not listed here leaves attributeValueId and freeTextValue at their
                    // defaults.
                    switch (HF_AttributeControlTypeId.Value) {
                        case ("1")://drpList
                            DropDownList drp = (DropDownList)item.FindControl("DropDownList1");
                            if (drp.SelectedValue != "") {
                                attr.attributeValueId = Convert.ToInt32(drp.SelectedValue);
                                attr.freeTextValue = drp.SelectedItem.Text;
                            }
                            break;
                        case ("2")://RadioButtons
                            RadioButtonList rdblist = (RadioButtonList)item.FindControl("RadioButtonList1");
                            if (rdblist.SelectedValue != "") {
                                attr.attributeValueId = Convert.ToInt32(rdblist.SelectedValue);
                                attr.freeTextValue = rdblist.SelectedItem.Text;
                            }
                            break;
                        case ("3")://CheckBoxes
                            HtmlInputCheckBox ch = (HtmlInputCheckBox)item.FindControl("ch_YesNo");
                            // A checkbox stores its state as the text "True" or "False" and sets
                            // no value id.
                            attr.freeTextValue = ch.Checked.ToString();
                            break;
                        case ("4")://TextBox
                            TextBox txt = (TextBox)item.FindControl("TextBox1");
                            attr.freeTextValue = txt.Text;
                            break;
                        case ("5")://ColorSquares
                            var colorInnerRepeater = (item.FindControl("Repeater_ColorAttr") as Repeater);
                            // Colour options carry the value id in TabIndex and the display text
                            // in the custom Val attribute. If several radios are checked, the last
                            // one wins.
                            foreach (RepeaterItem item2 in colorInnerRepeater.Items) {
                                var rdb = (RadioButton)item2.FindControl("RadioButtonColor");
                                if (rdb.Checked) {
                                    attr.attributeValueId = rdb.TabIndex;
                                    attr.freeTextValue = rdb.Attributes["Val"];
                                }
                            }
                            break;
                        case ("6")://SizeAttr
                            var SizeInnerRepeater = (item.FindControl("Repeater_SizeAttr") as Repeater);
                            // Size options also carry the value id in TabIndex, but take the
                            // display text from the radio's Text.
                            foreach (RepeaterItem item2 in SizeInnerRepeater.Items) {
                                var rdb = (RadioButton)item2.FindControl("RadioButtonSize");
                                if (rdb.Checked) {
                                    attr.attributeValueId = rdb.TabIndex;
                                    attr.freeTextValue = rdb.Text;
                                }
                            }
                            break;
                    }
                    list.Add(attr);
                }
                return list;
            }
        }
        /// <summary>
        /// Follows the same three paths as the wishlist handler. It uses the ShoppingCart cart
        /// type, the quantity from TxtQty and the selected attributes serialised to JSON.
        /// </summary>
        protected void Btn_AddToshoppingCart_Click1(object sender, System.EventArgs e) {
            using (BGEntities entity = new BGEntities()) {

                var cookie_guest = Request.Cookies["LoginAsGuest"];

                if (BelvaNorFrontContext.UserFrontProfile != null) {
                    var value = Customer_BL.AddToShopingCart(BelvaNorFrontContext.UserFrontProfile.UserEntity.Id, (int)Utility.ShoppingCartTypes.ShoppingCart, Convert.ToInt32(HfProductID.Value), Convert.ToInt32(TxtQty.Text), JsonConvert.SerializeObject(GetSelectedAttributes()));
                    if (value != -1) {
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Product add to your Cart');", true);
                        Response.Redirect("/Language/En/Customers/Cart");
                    }
                }
                else if (cookie_guest != null) {
                    int guestId = Convert.ToInt32(cookie_guest["GuestID"].ToString());
                    var value = Customer_BL.AddToShopingCart(guestId, (int)Utility.ShoppingCartTypes.ShoppingCart, Convert.ToInt32(HfProductID.Value), Convert.ToInt32(TxtQty.Text), JsonConvert.SerializeObject(GetSelectedAttributes()));
                    if (value != -1) {
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "script", "alert('Product add to your Cart');", true);
                        Response.Redirect("/Language/En/Customers/Cart");
                    }
                }
                else {
                    Customer Cst = new Customer();
                    Customer_CustomerRole_Mapping role = new Customer_CustomerRole_Mapping();
                    //guest login 

                    if (cookie_guest == null) {
                        string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
                        char[] stringChars = new char[8];
                        Random random = new Random();

                        for (int i = 0; i < stringChars.Length; i++) {
                            stringChars[i] = chars[random.Next(chars.Length)];
                        }
                        string finalString = new String(stringChars);
                        Cst.CustomerGuid = Guid.NewGuid();
                        Cst.CreatedOnUtc = DateTime.UtcNow;
                        Cst.LastLoginDateUtc = DateTime.UtcNow;
                        Cst.DateOfBirth = default(DateTime);
                        Cst.LastActivityDateUtc = DateTime.UtcNow;
                        Cst.Active = true;
                        Cst.IsAdmin = false;
                        Cst.IsGuest = true;
                        Cst.Username = finalString + "@guest.example";
                        Cst.ChangePassNextLogin = false;
                        Cst.BrandID = 0;


                        entity.Customers.Add(Cst);
                        role.Customer_Id = Cst.Id;
                        role.CustomerRole_Id = (int)CustomerRoleEnum.Customer;
                        entity.Customer_CustomerRole_Mapping.Add(role);
                        entity.SaveChanges();

                        HttpCookie myCookie = new HttpCookie("LoginAsGuest");
                        myCookie["GuestID"] = System.Convert.ToString(Cst.Id);
                        myCookie["GuestKey"] = System.Convert.ToString(Cst.CustomerGuid);
                        myCookie.Expires = DateTime.Now.AddYears(5);
                        Response.Cookies.Add(myCookie);

                        int hfPro_id = Convert.ToInt32(HfProductID.Value);
                        createStillLoginCookie(Cst.Username, Cst.Password);

                        if (hfPro_id != 0) {
                            var value = Customer_BL.AddToShopingCart(Cst.Id, (int)Utility.ShoppingCartTypes.ShoppingCart, hfPro_id, Convert.ToInt32(TxtQty.Text), JsonConvert.SerializeObject(GetSelectedAttributes()));
                            if (value != -1) {
                                Response.Redirect("/Language/En/Customers/Cart");
                            }
                        }
                        else {
                            Response.Redirect("/Language/En/ShopProducts/Shop");
                        }

                    }
                    // These lines run only when the guest add returned -1. The pending quantity,
                    // attributes, product id and return URL are kept in session before the
                    // redirect to the login page.
                    Session["AttributeProductCart"] = JsonConvert.SerializeObject(GetSelectedAttributes());
                    Session["ProductQuantityCart"] = TxtQty.Text;
                    Session["Session_ProductId"] = HfProductID.Value;
                    Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                    Response.Redirect("/Language/En/Customers/CustomerLogin");
                }
            }
        }

        /// <summary>
        /// Writes a five-year cookie holding the given username and password. HttpOnly keeps it out
        /// of page script, and Secure is set only when the current request is HTTPS.
        /// </summary>
        public void createStillLoginCookie(string struser, string password) {
            HttpCookie stillLoginCookie = new HttpCookie("LoginFront_EEC_StillLogin");
            stillLoginCookie["Username"] = struser;
            stillLoginCookie["Password"] = password;
            stillLoginCookie.Expires = DateTime.Now.AddYears(5);
            stillLoginCookie.HttpOnly = true;
            stillLoginCookie.Secure = Request.IsSecureConnection;
            Response.Cookies.Add(stillLoginCookie);
        }
        /// <summary>
        /// Caps the typed quantity at the product's StockQuantity. For example, stock 5 and input 8
        /// gives 5, while input 3 is left unchanged.
        /// </summary>
        protected void TxtQty_TextChanged(object sender, System.EventArgs e) {
            using (BGEntities entity = new BGEntities()) {
                HfProductID.Value = Page.RouteData.Values["ID"].ToString();
                int hf_productId = Convert.ToInt32(HfProductID.Value);
                // The join yields one row per language entry of the product. All rows share the
                // same Stock, and only Stock is used below.
                var productInfo = (from c in entity.Products
                                      from x in entity.ProductLanguages
                                      where x.ProductID == c.Id && c.Id == hf_productId
                                      orderby c.DisplayOrder
                                      select new {

                                          Name = x.ProductName,
                                          Price = c.Price,
                                          OldPrice = c.OldPrice,
                                          Description = x.ShortDescription,
                                          Stock = c.StockQuantity,
                                          Sku = x.Sku,
                                          FullDescription = x.FullDescription,
                                          Categories = x.Product.Product_Category_Mapping.
                                        Select(p => p.Category.CategoryLanguages.Select(d => d.CategoryName).FirstOrDefault()).FirstOrDefault()
                                      }).ToList();
                var maxQty = productInfo.Select(x => x.Stock).FirstOrDefault().Value;
                if (Convert.ToInt32(TxtQty.Text) > maxQty) {
                    TxtQty.Text = Convert.ToString(maxQty);
                }
            }
        }
        /// <summary>
        /// Stores the clicked star value in session so that a later postback of
        /// Btn_RatingStars_Click can read it.
        /// </summary>
        protected void RatingProduct_Click(object sender, RatingEventArgs e) {
            Session["RatingStar"] = e.Value.ToString();
        }
        /// <summary>
        /// Saves a review only when a star value is in session. Without a profile or guest cookie,
        /// the visitor is sent to the login page.
        /// </summary>
        protected void Btn_RatingStars_Click(object sender, System.EventArgs e) {
            using (BGEntities entity = new BGEntities()) {
                var cookie_guest = Request.Cookies["LoginAsGuest"];
                if (Session["RatingStar"] != null) {
                    int hf_productId = Convert.ToInt32(HfProductID.Value);
                    ProductReview ProRev = new ProductReview();
                    if (BelvaNorFrontContext.UserFrontProfile != null) {
                        ProRev.CustomerId = BelvaNorFrontContext.UserFrontProfile.UserEntity.Id;
                    }
                    else if (cookie_guest != null) {
                        int guestId = Convert.ToInt32(cookie_guest["GuestID"].ToString());
                        ProRev.CustomerId = guestId;
                    }
                    else {
                        Session["ReturnUrl"] = Request.Url.AbsoluteUri;
                        // Response.Redirect ends the response here, so no review is saved without
                        // a customer id.
                        Response.Redirect("/Language/En/Customers/CustomerLogin");
                    }
                    ProRev.ProductId = hf_productId;
                    // The session star value is not cleared after saving, so a later submit in the
                    // same session reuses it.
                    ProRev.Rating = Convert.ToInt32(Session["RatingStar"]);
                    ProRev.ReviewText = TxtCommentRate.Text;
                    ProRev.CreatedOnUtc = DateTime.UtcNow;

                    entity.ProductReviews.Add(ProRev);
                    entity.SaveChanges();
                    TxtCommentRate.Text = "";
                    // Rebinds the review list so that the new review shows in the same response.
                    FillReviewRate();
                }
            }
        }
        /// <summary>
        /// Binds all reviews of the route's product with the reviewer's names and shows the encoded
        /// product name.
        /// </summary>
        protected void FillReviewRate() {
            using (BGEntities entity = new BGEntities()) {
                HfProductID.Value = Page.RouteData.Values["ID"].ToString();
                LblReviewProductName.Text = HttpUtility.HtmlEncode(Page.RouteData.Values["ProductName"]?.ToString());
                int productid = Convert.ToInt32(HfProductID.Value);
                var query = entity.ProductReviews.Where(d => d.ProductId == productid);
                var reviews = query.Select(d => new {
                    RevText = d.ReviewText,
                    RevRate = d.Rating,
                    RevDate = d.CreatedOnUtc,
                    RevFirstName = d.Customer.FirstName,
                    RevLastName = d.Customer.LastName
                }).ToList();
                // ToList gives an empty list when there are no reviews, so the repeater is still
                // bound, with zero items.
                if (reviews != null) {
                    Rptr_ReviewRate.DataSource = reviews; Rptr_ReviewRate.DataBind();
                }
            }
        }

    }
}
