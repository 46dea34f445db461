/*
 * Admin page for a single product record. It loads, creates, edits and deletes the product along
 * with its per-language texts, category links, pictures, specification mappings and attribute
 * mappings. On first request Page_Load binds the language tabs, the brand list and the category
 * list. When an id query value is present, it then copies the stored product into the form and
 * fills the picture, specification and attribute grids. The shared state is HF_ProductID: an empty
 * value means a new product, and the save, picture, specification and attribute handlers read the
 * product id from it. Database work opens a short-lived BGEntities context per call, and the grids
 * are rebound after each change so the page shows what was saved.
 */
using BelvaNor_Lib.BL.WPM;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Security;
using BelvaNor_Lib.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using Telerik.Web.UI;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Imaging;
using System.Drawing;
using System.Text;
using Common;
namespace SolmeMex.Admins.Modules.Products
{
    public partial class ProductAddEdit : System.Web.UI.Page
    {
        /// <summary>
        /// Setup order matters here. The language repeater must be bound before the edit branch
        /// walks its items, and the brand and category lists must be bound before their selections
        /// are set from the product.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs the form setup only on the first request. On postbacks the controls keep their
            // posted values through view state, so repeating this would overwrite the user's edits
            // before the click handlers read them.
            if (!IsPostBack)
            {
                
                // Binds one tab per published language. The edit branch below relies on those
                // repeater items already existing when it copies translations into them.
                FillCurrentLanguage();
                using (BGEntities db = new BGEntities())
                {

                    // Change tracking and validation are turned off because Page_Load only reads
                    // through this context and never calls SaveChanges on it.
                    db.Configuration.AutoDetectChangesEnabled = false;
                    db.Configuration.ValidateOnSaveEnabled = false;

                    var cats = db.Languages.ToList();


                    // Binding the brand list first gives DdlBrand the items it needs before
                    // SelectedValue is set from product.BrandID further down.
                    FillBrand();

                    // The category items must exist before GetProductCategories marks the
                    // product's categories as selected.
                    FillCategoriesList();

                    #region edit

                    // A present id query value switches the page into edit mode. Without it the
                    // form stays blank so a new product can be entered.
                    if (Request.QueryString["id"] != null)
                    {
                        // Keeping the id in a hidden field carries it in the posted form. Save and
                        // the picture, specification and attribute handlers read it on postback
                        // without needing the query string.
                        HF_ProductID.Value = Request.QueryString["id"];

                        // The preview link targets the public product page on the English route,
                        // built from the WebsiteDomain setting followed by this id.
                        HLPreview.NavigateUrl = GeneralUtilities.AppSettings("WebsiteDomain") + "/Language/En/ProductDetailsArea/ProductDetails?id=" + HF_ProductID.Value;

                        // Convert.ToInt32 throws FormatException when the id text is not numeric,
                        // so a malformed link fails here before any query runs.
                        int productID = Convert.ToInt32(HF_ProductID.Value);
                        Product product = db.Products.Where(u => u.Id == productID).FirstOrDefault();


                        // An unknown id sends the user back to the product list. Response.Redirect
                        // ends the response by default, so the code below never runs with a null
                        // product.
                        if (product == null) Response.Redirect("/Admins/Modules/Products/ProductList");

                        #region language


                        // Each repeater item is one language tab, and its hidden HF_LanguageID
                        // ties that tab's text boxes to one language.
                        foreach (RepeaterItem item in RepLanguageTapContant.Items)
                        {
                            // FindControl searches only inside this item, so each tab's boxes are
                            // found separately even though every tab uses the same control ids.
                            TextBox TxtName = item.FindControl("TxtName") as TextBox;
                            TextBox TxtShortDescription = item.FindControl("TxtShortDescription") as TextBox;
                            TextBox TxtFullDescription = item.FindControl("TxtFullDescription") as TextBox;
                            TextBox TxtMetaDescription = item.FindControl("TxtMetaDescription") as TextBox;
                            TextBox TxtMetaKeywords = item.FindControl("TxtMetaKeywords") as TextBox;
                            TextBox TxtMetaTitle = item.FindControl("TxtMetaTitle") as TextBox;
                            TextBox TxtTags = item.FindControl("TxtTags") as TextBox;
                            TextBox TxtSku = item.FindControl("TxtSku") as TextBox;

                            HiddenField HF_LanguageID = item.FindControl("HF_LanguageID") as HiddenField;

                            int LanguageID = Convert.ToInt32(HF_LanguageID.Value);

                            // Translations are matched by comparing the language id as text. A
                            // language with no stored row leaves its tab empty, and if several
                            // rows share a language, the last one in the collection fills the
                            // boxes.
                            foreach (ProductLanguage p in product.ProductLanguages)
                            {
                                if (HF_LanguageID.Value == p.LanguageID.ToString())
                                {
                                    TxtName.Text = p.ProductName;
                                    TxtShortDescription.Text = p.ShortDescription;
                                    TxtFullDescription.Text = p.FullDescription;
                                    TxtMetaDescription.Text = p.MetaDescription;
                                    TxtMetaTitle.Text = p.MetaTitle;
                                    TxtMetaKeywords.Text = p.MetaKeywords;
                                    TxtTags.Text = p.Tags;
                                    TxtSku.Text = p.Sku;

                                }
                            }

                        }




                        #endregion


                        CH_Published.Checked = product.Published;
                        CH_ShowOnHomePage.Checked = product.ShowOnHomePage;

                        TxtDisplayOrder.Text = Convert.ToString(product.DisplayOrder);

                        // Dates go into the boxes through Convert.ToString, which uses the
                        // server's current culture format. Save parses them back with
                        // Convert.ToDateTime under the same culture, so both sides must agree on
                        // the format.
                        if (product.AvailableStartDateTimeUtc != null)
                            TxtAvailableStartDate.Text = Convert.ToString(product.AvailableStartDateTimeUtc);
                        if (product.AvailableEndDateTimeUtc != null)
                            TxtAvailableEndDate.Text = Convert.ToString(product.AvailableEndDateTimeUtc);
                        // Convert.ToBoolean turns a null object into false, so an unset nullable
                        // flag shows as an unchecked box.
                        CH_MarkAsNew.Checked = Convert.ToBoolean(product.MarkAsNew);
                        if (product.MarkAsNewStartDateTimeUtc != null)
                            TxtMarkAsNewStartDate.Text = Convert.ToString(product.MarkAsNewStartDateTimeUtc);
                        if (product.MarkAsNewEndDateTimeUtc != null)
                            TxtMarkAsNewEndDate.Text = Convert.ToString(product.MarkAsNewEndDateTimeUtc);




                        CH_DisableBuyButton.Checked = Convert.ToBoolean(product.DisableBuyButton);
                        CH_DisableWishlistButton.Checked = Convert.ToBoolean(product.DisableWishlistButton);
                        CH_AvailableForPreOrder.Checked = Convert.ToBoolean(product.AvailableForPreOrder);
                        CH_CallForPrice.Checked = Convert.ToBoolean(product.CallForPrice);


                        // The hidden field carries the current download path across postbacks. The
                        // link is shown only when a path is present, and an empty value hides it.
                        HF_DownloadFileURL.Value = product.DownloadFileURL;
                        if (HF_DownloadFileURL.Value == "")
                            HL_DownloadFile.Visible = false;
                        else
                        {
                            HL_DownloadFile.Visible = true;
                            HL_DownloadFile.NavigateUrl = product.DownloadFileURL;
                        }


                        // Money and quantity values are written with the current culture's number
                        // format, which matches the Convert.ToDecimal and Convert.ToInt32 parsing
                        // in Save.
                        TxtPrice.Text = Convert.ToString(product.Price);

                        TxtOldPrice.Text = Convert.ToString(product.OldPrice);

                        TxtDiscountPercentage.Text = Convert.ToString(product.DiscountPercentage);
                        TxtStockQuantity.Text = Convert.ToString(product.StockQuantity);
                        TxtMinStockQuantity.Text = Convert.ToString(product.MinStockQuantity);

                        // Marks the product's mapped categories in ListCategories. It reads
                        // HF_ProductID, which is why the id is stored in the hidden field first.
                        GetProductCategories();
                        DdlBrand.SelectedValue = Convert.ToString(product.BrandID);
                        TxtDisplayOrder.Text = Convert.ToString(product.DisplayOrder);

                        // The picture, attribute and specification panels need an existing product
                        // id for their rows, so they appear only in edit mode and their tab
                        // messages are hidden.
                        Panel_Pictures.Visible = true;
                        LblPicturesTabMsg.Visible = false;

                        Panel_Attributes.Visible = true;
                        lblAttributesTabMsg.Visible = false;

                        Panel_SpecificationAttributes.Visible = true;
                        LblSpecificationAttributesTabMsg.Visible = false;
                        // Each of these fills reads HF_ProductID. FillSpecificationDdl runs before
                        // FillOptions because FillOptions loads the options for whichever
                        // attribute DdlSpecificationAttributes has selected.
                        FillPictures();
                        FillProductSpecification();
                        FillSpecificationDdl();
                        FillOptions();
                        // FillAttributeDdl lists only attributes not yet mapped to this product,
                        // so the add form offers no attribute already shown in the grid.
                        FillProductAttribute();
                        FillAttributeDdl();

                    }
                    #endregion
                    #region new
                    else
                    {

                        // New-product mode keeps the sub-tabs hidden and removes Delete and
                        // Preview, because no product id exists yet for them to act on.
                        Page.Title = "New Product ";
                        HL_DownloadFile.Visible = false;

                        Panel_Pictures.Visible = false;
                        LblPicturesTabMsg.Visible = true;
                        Panel_Attributes.Visible = false;
                        lblAttributesTabMsg.Visible = true;
                        Panel_SpecificationAttributes.Visible = false;
                        LblSpecificationAttributesTabMsg.Visible = true;
                        Btn_Delete.Visible = false;
                        HLPreview.Visible = false;
                    }
                    #endregion
                }

            }
        }
        #region language
        /// <summary>
        /// Binds the same published-language list to both repeaters, so tab headers and tab bodies
        /// line up one to one by position.
        /// </summary>
        protected void FillCurrentLanguage()
        {
            using (BGEntities db = new BGEntities())
            {


                // Only languages with Published set to true get a tab. Save writes translations
                // only for the tabs bound here.
                var qry = db.Languages.Where(w => w.Published == true)
                .ToList();

                RepLanguageTaps.DataSource = qry;
                RepLanguageTaps.DataBind();

                RepLanguageTapContant.DataSource = qry;
                RepLanguageTapContant.DataBind();
            }
        }

        #endregion
        /// <summary>
        /// Marks each category list item as selected when the product has a mapping row for that
        /// category id. For a new product HF_ProductID is empty and nothing changes.
        /// </summary>
        private void GetProductCategories()
        {
            using (BGEntities context = new BGEntities())
            {

                if (HF_ProductID.Value != "")
                {
                    int productID = Convert.ToInt32(HF_ProductID.Value);
                    // Loads the mapped category ids into memory once, so the loop below checks
                    // membership without any further queries.
                    var categ = (from pm in context.Product_Category_Mapping
                                 where pm.ProductId == productID
                                 select pm.CategoryId).ToList();

                    foreach (ListItem item in ListCategories.Items)
                    {
                        // Assigning the comparison result also clears items that are not mapped,
                        // so the selection matches the database exactly, not just additively.
                        item.Selected = (categ.Contains(Convert.ToInt32(item.Value)));


                    }
                }
            }
        }

        /// <summary>
        /// Fills the brand drop-down with BrandName as text and BrandID as value, then puts a No
        /// Brand entry with an empty value at the top.
        /// </summary>
        private void FillBrand()
        {
            using (BGEntities db = new BGEntities())
            {

                // Every BrandLanguages row is loaded without a language filter, so a brand with
                // rows in several languages appears once per row.
                var datasource = db
                .BrandLanguages
                .Select(v => v)
                .ToList();

                DdlBrand.DataTextField = "BrandName";
                DdlBrand.DataValueField = "BrandID";
                DdlBrand.DataSource = datasource;
                DdlBrand.DataBind();
                // The empty-valued entry is inserted after DataBind because DataBind replaces the
                // whole item list.
                DdlBrand.Items.Insert(0, new ListItem("No Brand", ""));
            }
        }

        /// <summary>
        /// Saves the form, then calls SaveSiteMenu.CreateSitemapXML and returns to the list. Both
        /// branches of Save end by writing an id into HF_ProductID, so the redirect check passes
        /// whenever Save finishes without throwing.
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            Save();
            SaveSiteMenu.CreateSitemapXML();
            if (HF_ProductID.Value != "")
                Response.Redirect("/Admins/Modules/Products/ProductList");
        }

        /// <summary>
        /// Deletes the product in one SaveChanges together with its pictures, specification
        /// mappings, category mappings and manufacturer mappings. After that it removes the
        /// product's upload folder from disk.
        /// </summary>
        protected void Btn_Delete_Click(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {

                // The id comes from the hidden field set when the page was opened for edit. The
                // button is hidden for new products, where that field is empty.
                int productID = Convert.ToInt32(HF_ProductID.Value);
                Product product = new Product();
                product = context.Products.Where(c => c.Id == productID).FirstOrDefault();
                // Child rows are queued for removal alongside the product, so a single SaveChanges
                // sends all the deletes together.
                context.ProductPictures.RemoveRange(product.ProductPictures);
                context.Product_SpecificationAttribute_Mapping.RemoveRange(product.Product_SpecificationAttribute_Mapping);
                context.Product_Category_Mapping.RemoveRange(product.Product_Category_Mapping);
                context.Product_Manufacturer_Mapping.RemoveRange(product.Product_Manufacturer_Mapping);
                context.Products.Remove(product);

                // SaveChanges returns the number of affected rows and throws on a database
                // failure. This test therefore holds after any save that completes, and the disk
                // and redirect steps run only then.
                if (context.SaveChanges() != -1)
                {
                    // The folder is the ProductsImagesUploadPath setting followed by
                    // /Files/Products/ and the product id. Deleting recursively removes the
                    // pictures and the download file stored in it at the same time.
                    if (Directory.Exists(MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value)))
                        Directory.Delete(MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value), true);
                        // Only the folder deletion sits under the Exists check. The redirect runs
                        // after a successful save whether or not a folder existed.
                        Response.Redirect("/Admins/Modules/Products/ProductList");
                }

            }
        }

        /// <summary>
        /// Works like submit but reloads this page with the saved id. A newly created product
        /// therefore reopens in edit mode with its picture, specification and attribute tabs
        /// enabled.
        /// </summary>
        protected void Btn_SaveContinue_Click(object sender, EventArgs e)
        {
            Save();
            SaveSiteMenu.CreateSitemapXML();
            if (HF_ProductID.Value != "")
                Response.Redirect("/Admins/Modules/Products/ProductAddEdit?id=" + HF_ProductID.Value);
        }
        /// <summary>
        /// Writes the form into the database. With an id in HF_ProductID it updates that product;
        /// otherwise it inserts a new one. Both branches finish by writing the product id back into
        /// HF_ProductID, which the click handlers use to decide where to redirect.
        /// </summary>
        private void Save()
        {
            using (BGEntities db = new BGEntities())
            {
                // An empty hidden field means no product has been saved yet, so the else branch
                // creates one.
                if (HF_ProductID.Value != "")
                {
                    int productID = Convert.ToInt32(HF_ProductID.Value);

                    #region language

                    // Translations are replaced, not updated in place. Every existing
                    // ProductLanguage row for the product is deleted here, and one row per
                    // language tab is added after the first SaveChanges. Only languages shown as
                    // tabs keep a row after saving.
                    db.ProductLanguages.RemoveRange(db.ProductLanguages.Where(x => x.ProductID == productID).ToList());

                    #endregion

                    // Loads the product as a tracked entity, so the assignments below become an
                    // update when SaveChanges runs.
                    Product product = db.Products.Where(u => u.Id == productID).FirstOrDefault();
                    product.Published = CH_Published.Checked;
                    product.ShowOnHomePage = CH_ShowOnHomePage.Checked;

                    // Convert.ToInt32 throws FormatException on empty or non-numeric text, so the
                    // display order box must hold a whole number before saving.
                    product.DisplayOrder = Convert.ToInt32(TxtDisplayOrder.Text);
                    // Empty date boxes are skipped, so the stored value stays as it was. Clearing
                    // a box does not clear the date.
                    if (TxtAvailableStartDate.Text != "")
                        product.AvailableStartDateTimeUtc = Convert.ToDateTime(TxtAvailableStartDate.Text);
                    if (TxtAvailableEndDate.Text != "")
                        product.AvailableEndDateTimeUtc = Convert.ToDateTime(TxtAvailableEndDate.Text);

                    if (TxtMarkAsNewStartDate.Text != "")
                        product.MarkAsNewStartDateTimeUtc = Convert.ToDateTime(TxtMarkAsNewStartDate.Text);
                    if (TxtMarkAsNewEndDate.Text != "")
                        product.MarkAsNewEndDateTimeUtc = Convert.ToDateTime(TxtMarkAsNewEndDate.Text);
                    product.MarkAsNew = CH_MarkAsNew.Checked;
                    product.DisableBuyButton = CH_DisableBuyButton.Checked;
                    product.DisableWishlistButton = CH_DisableWishlistButton.Checked;
                    product.AvailableForPreOrder = CH_AvailableForPreOrder.Checked;
                    product.CallForPrice = CH_CallForPrice.Checked;


                    // A download file is stored only when one was posted. Otherwise
                    // DownloadFileURL keeps its previous value.
                    if (FileUpload_DownloaadFile.HasFile)
                    {
                        System.Guid SG = System.Guid.NewGuid();
                        // The stored name is a new GUID, the literal _TxtSku and the original
                        // extension. For example, a posted manual.pdf becomes <guid>_TxtSku.pdf.
                        // LastIndexOf finds the last dot, so a name such as a.b.zip keeps .zip.
                        string newName = SG.ToString() + "_TxtSku" + FileUpload_DownloaadFile.FileName.Substring(FileUpload_DownloaadFile.FileName.LastIndexOf("."));

                        // Creates the per-product folder under the upload root on first use.
                        // Saving a posted file into a missing folder would fail.
                        if (!Directory.Exists(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value))
                        {
                            Directory.CreateDirectory(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value);
                        }
                        FileUpload_DownloaadFile.SaveAs(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value + "/" + newName);
                        // The stored value is the virtual path (the setting, /Files/Products/, the
                        // id and the new name), not the physical path passed to SaveAs, so it can
                        // be used directly as a link.
                        product.DownloadFileURL = GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value + "/" + newName;
                    }

                    // Prices are parsed with the current culture, and an empty box throws
                    // FormatException.
                    product.Price = Convert.ToDecimal(TxtPrice.Text);
                    product.OldPrice = Convert.ToDecimal(TxtOldPrice.Text);
                    product.DiscountPercentage = Convert.ToDecimal(TxtDiscountPercentage.Text);
                    product.CreatedOnUtc = DateTime.Now;
                    product.UpdatedOnUtc = DateTime.Now;

                    product.StockQuantity = Convert.ToInt32(TxtStockQuantity.Text);
                    product.MinStockQuantity = Convert.ToInt32(TxtMinStockQuantity.Text);

                    // Category links are rebuilt from the list. All current mapping rows are
                    // removed, and one row with DisplayOrder 1 is added for each selected item.
                    var categ = db.Product_Category_Mapping.Where(v => v.ProductId == productID).ToList();
                    db.Product_Category_Mapping.RemoveRange(categ);
                    foreach (ListItem item in ListCategories.Items)
                    {
                        if (item.Selected)
                        {
                            Product_Category_Mapping c = new Product_Category_Mapping();
                            c.ProductId = productID;
                            c.CategoryId = Convert.ToInt32(item.Value);
                            c.DisplayOrder = 1;
                            db.Product_Category_Mapping.Add(c);
                        }
                    }
                    product.BrandID = Convert.ToInt32(DdlBrand.SelectedValue);
                    // Commits the product update, the category mappings and the translation
                    // deletes before the loop adds the new translation rows.
                    db.SaveChanges();
                    // Builds one ProductLanguage row per language tab from that tab's text boxes,
                    // keyed by the tab's hidden language id.
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        ProductLanguage itemPL = new ProductLanguage();
                        HiddenField HF_LanguageID = item.FindControl("HF_LanguageID") as HiddenField;

                        TextBox TxtName = item.FindControl("TxtName") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtShortDescription = item.FindControl("TxtShortDescription") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtFullDescription = item.FindControl("TxtFullDescription") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtMetaDescription = item.FindControl("TxtMetaDescription") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtMetaTitle = item.FindControl("TxtMetaTitle") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtMetaKeywords = item.FindControl("TxtMetaKeywords") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtTags = item.FindControl("TxtTags") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtSku = item.FindControl("TxtSku") as System.Web.UI.WebControls.TextBox;


                        itemPL.ProductID = product.Id;
                        itemPL.LanguageID = Convert.ToInt32(HF_LanguageID.Value);
                        itemPL.ProductName = TxtName.Text;
                        itemPL.ShortDescription = TxtShortDescription.Text;
                        itemPL.FullDescription = TxtFullDescription.Text;
                        itemPL.MetaDescription = TxtMetaDescription.Text;
                        itemPL.MetaKeywords = TxtMetaKeywords.Text;
                        itemPL.MetaTitle = TxtMetaTitle.Text;
                        itemPL.Tags = TxtTags.Text;
                        itemPL.Sku = TxtSku.Text;
                        db.ProductLanguages.Add(itemPL);

                        // Saving inside the loop commits each translation as it is added, at a
                        // cost of one database round trip per language.
                        db.SaveChanges();
                    }




                    // Writes the unchanged id back so both branches end with HF_ProductID set in
                    // the same way.
                    HF_ProductID.Value = Convert.ToString(product.Id);

                }
                else
                {

                    // Insert path: builds a new Product from the same controls the update path
                    // reads, and queues it through the context below.
                    Product nProduct = new Product();





                    nProduct.Published = CH_Published.Checked;
                    nProduct.ShowOnHomePage = CH_ShowOnHomePage.Checked;

                    nProduct.DisplayOrder = Convert.ToInt32(TxtDisplayOrder.Text);
                    if (TxtAvailableStartDate.Text != "")
                        nProduct.AvailableStartDateTimeUtc = Convert.ToDateTime(TxtAvailableStartDate.Text);
                    if (TxtAvailableEndDate.Text != "")
                        nProduct.AvailableEndDateTimeUtc = Convert.ToDateTime(TxtAvailableEndDate.Text);

                    if (TxtMarkAsNewStartDate.Text != "")
                        nProduct.MarkAsNewStartDateTimeUtc = Convert.ToDateTime(TxtMarkAsNewStartDate.Text);
                    if (TxtMarkAsNewEndDate.Text != "")
                        nProduct.MarkAsNewEndDateTimeUtc = Convert.ToDateTime(TxtMarkAsNewEndDate.Text);
                    nProduct.MarkAsNew = CH_MarkAsNew.Checked;
                    nProduct.DisableBuyButton = CH_DisableBuyButton.Checked;
                    nProduct.DisableWishlistButton = CH_DisableWishlistButton.Checked;
                    nProduct.AvailableForPreOrder = CH_AvailableForPreOrder.Checked;
                    nProduct.CallForPrice = CH_CallForPrice.Checked;


                    if (FileUpload_DownloaadFile.HasFile)
                    {
                        System.Guid SG = System.Guid.NewGuid();
                        string newName = SG.ToString() + "_TxtSku" + FileUpload_DownloaadFile.FileName.Substring(FileUpload_DownloaadFile.FileName.LastIndexOf("."));

                        if (!Directory.Exists(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value))
                        {
                            Directory.CreateDirectory(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value);
                        }
                        FileUpload_DownloaadFile.SaveAs(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value + "/" + newName);
                        nProduct.DownloadFileURL = GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value + "/" + newName;
                    }

                    nProduct.Price = Convert.ToDecimal(TxtPrice.Text);
                    nProduct.OldPrice = Convert.ToDecimal(TxtOldPrice.Text);
                    nProduct.DiscountPercentage = Convert.ToDecimal(TxtDiscountPercentage.Text);
                    nProduct.CreatedOnUtc = DateTime.Now;
                    nProduct.UpdatedOnUtc = DateTime.Now;

                    nProduct.StockQuantity = Convert.ToInt32(TxtStockQuantity.Text);
                    nProduct.MinStockQuantity = Convert.ToInt32(TxtMinStockQuantity.Text);


                    foreach (ListItem item in ListCategories.Items)
                    {
                        if (item.Selected)
                        {
                            Product_Category_Mapping c = new Product_Category_Mapping();
                            c.ProductId = nProduct.Id;
                            c.CategoryId = Convert.ToInt32(item.Value);
                            c.DisplayOrder = 1;
                            db.Product_Category_Mapping.Add(c);
                        }
                    }
                    nProduct.BrandID = Convert.ToInt32(DdlBrand.SelectedValue);
                    // Queues the product for insert. The first SaveChanges inside the language
                    // loop below sends it to the database together with the queued category rows.
                    db.Products.Add(nProduct);
                    #region language

                    // Adds one translation row per language tab, built from the same controls as
                    // in the update path.
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        ProductLanguage itemPL = new ProductLanguage();
                        HiddenField HF_LanguageID = item.FindControl("HF_LanguageID") as HiddenField;

                        TextBox TxtName = item.FindControl("TxtName") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtShortDescription = item.FindControl("TxtShortDescription") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtFullDescription = item.FindControl("TxtFullDescription") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtMetaDescription = item.FindControl("TxtMetaDescription") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtMetaTitle = item.FindControl("TxtMetaTitle") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtMetaKeywords = item.FindControl("TxtMetaKeywords") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtTags = item.FindControl("TxtTags") as System.Web.UI.WebControls.TextBox;
                        TextBox TxtSku = item.FindControl("TxtSku") as System.Web.UI.WebControls.TextBox;


                        itemPL.ProductID = nProduct.Id;
                        itemPL.LanguageID = Convert.ToInt32(HF_LanguageID.Value);
                        itemPL.ProductName = TxtName.Text;
                        itemPL.ShortDescription = TxtShortDescription.Text;
                        itemPL.FullDescription = TxtFullDescription.Text;
                        itemPL.MetaDescription = TxtMetaDescription.Text;
                        itemPL.MetaTitle = TxtMetaTitle.Text;
                        itemPL.MetaKeywords = TxtMetaKeywords.Text;
                        itemPL.Tags = TxtTags.Text;
                        itemPL.Sku = TxtSku.Text;
                        db.ProductLanguages.Add(itemPL);

                        db.SaveChanges();
                    }
                    #endregion
                    // This final save covers the case of no language tabs. The loop then never
                    // ran, so this is the call that inserts the product.
                    db.SaveChanges();
                    // Puts the new product's id into the hidden field, so the caller's redirect
                    // and later picture, specification and attribute saves target this product.
                    HF_ProductID.Value = Convert.ToString(nProduct.Id);
                }

            }
        }
        /// <summary>
        /// Builds the category selection list as a tree flattened into one list. Each item's text
        /// is its full path from the root, for example Clothing &gt;&gt; Shirts for a child Shirts
        /// under Clothing, and its value is the category id.
        /// </summary>
        private void FillCategoriesList()
        {
            using (BGEntities context = new BGEntities())
            {
                var cats = (from c in context.V_CategouryPopulateList
                            select c).ToList();

                // A copy of the view rows serves as the lookup source for the recursive walk,
                // separate from the list being iterated.
                List<V_CategouryPopulateList> categoriesEmpty = new List<V_CategouryPopulateList>(cats);

                List<V_CategouryPopulateList> categoriesHierarchy = new List<V_CategouryPopulateList>();

                // Roots are rows with ParentCategoryId 0 and are taken in the view's order. Their
                // descendants are sorted by DisplayOrder inside PopulateSublistItem2.
                foreach (V_CategouryPopulateList catItem in cats.Where(x => x.ParentCategoryId == 0).ToList())
                {
                    categoriesHierarchy.Add(catItem);
                    // The recursion appends the root's whole subtree right after the root, so
                    // children always follow their parent in the final list.
                    PopulateSublistItem2(catItem.Id, categoriesHierarchy, categoriesEmpty);
                }

                List<V_CategouryPopulateList> categoriesWithPath = new List<V_CategouryPopulateList>();

                foreach (var category in categoriesHierarchy)
                {
                    string name = "";

                    // The breadcrumb is looked up in the flattened hierarchy list, so only
                    // categories reachable from a root can appear in a path.
                    var breadCrumb = GetCategoryBreadCrumb(category, categoriesHierarchy);

                    // Joins the names with >> between them and nothing after the last. For
                    // example, levels A, B and C give A >> B >> C, and a root alone gives just its
                    // name.
                    for (int i = 0; i <= breadCrumb.Count - 1; i++)
                    {
                        name = name + breadCrumb[i].CategoryName;

                        if (i != breadCrumb.Count - 1)
                            name = name + " >> ";
                    }


                    // Copying into a new object matters. Later iterations build breadcrumbs from
                    // categoriesHierarchy, and renaming the row in place would put its full path
                    // into every descendant's path.
                    V_CategouryPopulateList itemVC = new V_CategouryPopulateList();
                    itemVC.Id = category.Id;
                    itemVC.CategoryName = name;
                    itemVC.DisplayOrder = category.DisplayOrder;
                    itemVC.Published = category.Published;
                    categoriesWithPath.Add(itemVC);

                }




                ListCategories.DataTextField = "CategoryName";
                ListCategories.DataValueField = "Id";
                ListCategories.DataSource = categoriesWithPath;
                ListCategories.DataBind();


            }

        }
        /// <summary>
        /// Walks parent links from the given category up to the root, then reverses the list so it
        /// runs root first. The walk stops at a missing parent or at a row flagged Deleted, so a
        /// Deleted starting category gives an empty list and a Deleted ancestor cuts the path below
        /// it.
        /// </summary>
        public static IList<BelvaNor_Lib.EF.V_CategouryPopulateList> GetCategoryBreadCrumb(BelvaNor_Lib.EF.V_CategouryPopulateList category, IList<BelvaNor_Lib.EF.V_CategouryPopulateList> allCategories)
        {
            if (category == null)
                throw new ArgumentNullException("category");

            var result = new List<BelvaNor_Lib.EF.V_CategouryPopulateList>();

            var alreadyProcessedCategoryIds = new List<int>();

            while (category != null && !category.Deleted)
            {
                result.Add(category);
                alreadyProcessedCategoryIds.Add(category.Id);
                // Each level does a linear scan of allCategories for the parent. A root's
                // ParentCategoryId of 0 matches no row when no category has id 0, which ends the
                // loop.
                category = (from c in allCategories
                            where c.Id == category.ParentCategoryId
                            select c).FirstOrDefault();
            }
            // Reversing turns the leaf-to-root walk into root-to-leaf order for display.
            result.Reverse();
            return result;
        }

        /// <summary>
        /// Depth-first, pre-order walk. It appends each direct child of PageID in DisplayOrder,
        /// followed by that child's own subtree, before moving on to the next sibling. Rows whose
        /// parent chain never reaches the starting id are not added.
        /// </summary>
        private void PopulateSublistItem2(int PageID, List<V_CategouryPopulateList> categoriesHierarchy, IList<V_CategouryPopulateList> allCategories)
        {
            foreach (V_CategouryPopulateList catSubItem in allCategories.Where(x => x.ParentCategoryId == PageID).OrderBy(o => o.DisplayOrder).ToList())
            {


                categoriesHierarchy.Add(catSubItem);

                PopulateSublistItem2(catSubItem.Id, categoriesHierarchy, allCategories);



            }
        }
        /// <summary>
        /// Overload for Category entities with the same pre-order walk and the same DisplayOrder
        /// sorting among siblings.
        /// </summary>
        private void PopulateSublistItem2(int PageID, List<Category> categoriesHierarchy, IList<Category> allCategories)
        {
            foreach (Category catSubItem in allCategories.Where(x => x.ParentCategoryId == PageID).OrderBy(o => o.DisplayOrder).ToList())
            {


                categoriesHierarchy.Add(catSubItem);

                PopulateSublistItem2(catSubItem.Id, categoriesHierarchy, allCategories);



            }
        }
        /// <summary>
        /// Category-entity overload of the breadcrumb walk, with the same stop rules and the same
        /// root-first result.
        /// </summary>
        public static IList<BelvaNor_Lib.EF.Category> GetCategoryBreadCrumb(BelvaNor_Lib.EF.Category category, IList<BelvaNor_Lib.EF.Category> allCategories)
        {
            if (category == null)
                throw new ArgumentNullException("category");

            var result = new List<BelvaNor_Lib.EF.Category>();

            var alreadyProcessedCategoryIds = new List<int>();

            while (category != null && !category.Deleted)
            {
                result.Add(category);
                alreadyProcessedCategoryIds.Add(category.Id);
                category = (from c in allCategories
                            where c.Id == category.ParentCategoryId
                            select c).FirstOrDefault();
            }
            result.Reverse();
            return result;
        }





        #region Pictures
        /// <summary>
        /// Binds this product's picture rows to the grid, sorted by PhotoOrderBy. HF_ProductID must
        /// hold a numeric id.
        /// </summary>
        private void FillPictures()
        {
            using (BGEntities context = new BGEntities())
            {
                int productID = Convert.ToInt32(HF_ProductID.Value);
                var pictures = context.ProductPictures
                    .Where(c => c.ProductID == productID)
                    .OrderBy(c => c.PhotoOrderBy)
                    .ToList();

                Repeater_PicturesList.DataSource = pictures;
                Repeater_PicturesList.DataBind();
            }
        }





        /// <summary>
        /// Adds a new picture row, or updates the one whose id is in Hf_PictureID. A fresh GUID
        /// goes into Hf_ImageCode first because SaveImage builds the saved file name from it.
        /// </summary>
        protected void BtnSavePicture_Click(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {

                Hf_ImageCode.Value = System.Guid.NewGuid().ToString();

                #region new

                if (Hf_PictureID.Value == "")
                {
                    // SaveImage scales the FileUpload1 image to 800 px wide and sets
                    // Hf_PictureName, which the new row reads. Without an image upload,
                    // Hf_PictureName keeps whatever it held before.
                    SaveImage(800, GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value, 0);

                    ProductPicture newPic = new ProductPicture();
                    newPic.ProductID = Convert.ToInt32(HF_ProductID.Value);
                    newPic.PhotoName = Hf_PictureName.Value;
                    newPic.PhotoTitle = TxtPictureTitle.Text;
                    newPic.PhotoOrderBy = Convert.ToInt32(TxtPictureOrder.Text);
                    newPic.PhotoURL = GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value + "/" + Hf_PictureName.Value;
                    newPic.Publish = CH_PicturePublished.Checked;
                    newPic.DateAdded = DateTime.Now;
                    newPic.AddedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    newPic.DateModified = DateTime.Now;
                    newPic.ModifiedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    newPic.PhotoTypeID = 1;

                    context.ProductPictures.Add(newPic);




                    context.SaveChanges();

                    // Rebinding before ResetPicture matters, because ResetPicture sets the next
                    // order number from the grid's item count.
                    FillPictures();
                    ResetPicture();
                }
                #endregion
                #region edit

                else
                {
                    // On edit, a new upload replaces the old file: the current file is deleted,
                    // then SaveImage writes a new GUID-named file and updates Hf_PictureName.
                    // Without an upload, the existing file and name stay.
                    if (FileUpload1.HasFile)
                    {
                        if (File.Exists(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value + "/" + Hf_PictureName.Value))
                        {
                            File.Delete(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value + "/" + Hf_PictureName.Value);
                        }

                        SaveImage(800, GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value, 0);
                    }



                    ProductPicture ProductPictureModel = new ProductPicture();
                    int pictureID = Convert.ToInt32(Hf_PictureID.Value);
                    ProductPictureModel = context.ProductPictures.Where(p => p.PhotoID == pictureID).FirstOrDefault();
                    ProductPictureModel.ProductID = Convert.ToInt32(HF_ProductID.Value);
                    ProductPictureModel.PhotoName = Hf_PictureName.Value;
                    ProductPictureModel.PhotoTitle = TxtPictureTitle.Text;

                    ProductPictureModel.PhotoOrderBy = Convert.ToInt32(TxtPictureOrder.Text);
                    // The URL is rebuilt from the current name, so it follows a replaced file.
                    ProductPictureModel.PhotoURL = GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value + "/" + Hf_PictureName.Value;
                    ProductPictureModel.Publish = CH_PicturePublished.Checked;
                    ProductPictureModel.DateModified = DateTime.Now;
                    ProductPictureModel.ModifiedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    context.SaveChanges();
                    FillPictures();
                    ResetPicture();
                }
                #endregion
            }
        }

        /// <summary>
        /// Returns the picture form to add mode and proposes the next order number. For example,
        /// with 3 pictures in the grid the order box shows 4.
        /// </summary>
        private void ResetPicture()
        {
            int cnt = Repeater_PicturesList.Items.Count + 1;
            TxtPictureOrder.Text = Convert.ToString(cnt);
            TxtPictureTitle.Text = "";
            Hf_PictureName.Value = "";
            Hf_PictureID.Value = "";
            ImgPicture.ImageUrl = "/Files/default-placeholder-300x300.png";
            BtnPictureDel.Visible = true;
            RequiredFieldValidator_picture.Visible = false;
        }


        /// <summary>
        /// Writes each posted image from FileUpload1 and FileUpload2 into Path_Main as photo_ plus
        /// a GUID code plus the original extension, and stores that name in Hf_PictureName or
        /// Hf_PictureName2. FileUpload1's image is scaled to SetNewWidth_Main pixels wide, while
        /// FileUpload2's keeps its original width. Either upload may be absent; an upload whose
        /// name IsImageFile rejects is ignored.
        /// </summary>
        private void SaveImage(int SetNewWidth_Main, string Path_Main, int SetNewWidth_thumbs = 0, string Path_thumbs = "")
        {
            EncoderParameters encoderParameters;
            System.Drawing.Imaging.Encoder myEncoder;
            ImageCodecInfo myImageCodecInfo;
            encoderParameters = new EncoderParameters(1);
            myEncoder = System.Drawing.Imaging.Encoder.Quality;
            EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 70L);
            encoderParameters.Param[0] = myEncoderParameter;
            myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Jpeg);
            // The format starts as JPEG and is replaced below by the format matching the file's
            // extension.
            ImageFormat imgFormat = ImageFormat.Jpeg;

            // IsImageFile receives only the file name, so this check depends on the name, not on
            // the file's contents.
            if (FileUpload1.HasFile && GeneralUtilities.IsImageFile(FileUpload1.FileName))
            {
                // The name is the GUID from Hf_ImageCode plus the upload's extension, for example
                // <guid>.png. Path.GetFileName keeps only the last path segment.
                string name = Path.GetFileName(Hf_ImageCode.Value + FileUpload1.FileName.Substring(FileUpload1.FileName.LastIndexOf(".")));
                if (!Directory.Exists(MapPath(Path_Main)))
                {
                    Directory.CreateDirectory(MapPath(Path_Main));
                }
                // The physical folder gets a trailing slash so the file name can be appended
                // directly.
                string path = Server.MapPath(Path_Main + "/");

                /*Thumb main   *************************************************************************/

                System.Drawing.Bitmap originalBmp = new System.Drawing.Bitmap(FileUpload1.FileContent);

                int actualWidth_Main = originalBmp.Width;  //original image width size
                int actualHeight_Main = originalBmp.Height;  // original image height size 

                // Aspect ratio as width over height. For example, a 1600 x 1200 upload gives
                // 1.333.
                double originalSize_Main = (double)actualWidth_Main / actualHeight_Main;

                int NewWidth_Main = SetNewWidth_Main;
                // The height keeps the aspect ratio at the target width. Continuing the example,
                // 800 / 1.333 rounds to 600, so the saved image is 800 x 600. Convert.ToInt32
                // rounds to the nearest integer, and exact halves go to the even number.
                int NewHeight_Main = Convert.ToInt32(NewWidth_Main / originalSize_Main);

                // Sets the source bitmap's resolution to 150 DPI in both directions before it is
                // copied.
                originalBmp.SetResolution(150, 150);
                // The Bitmap constructor already scales the original to the target size. DrawImage
                // then redraws it over the same area with bicubic interpolation and antialiasing.
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(originalBmp, NewWidth_Main, NewHeight_Main);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);

                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(originalBmp, 0, 0, NewWidth_Main, NewHeight_Main);


                // The output format follows the saved name's extension in lower case, so PHOTO.JPG
                // is saved as JPEG. Any other extension keeps the JPEG default.
                switch (System.IO.Path.GetExtension(name).Replace(".", "").ToLower())
                {
                    case "jpeg":
                    case "jpg":
                        myEncoder = System.Drawing.Imaging.Encoder.Quality;
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Jpeg);
                        imgFormat = ImageFormat.Jpeg;
                        break;
                    case "png":
                        myEncoder = System.Drawing.Imaging.Encoder.Quality;
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Png);
                        imgFormat = ImageFormat.Png;
                        break;
                    case "bmp":
                        myEncoder = System.Drawing.Imaging.Encoder.Quality;
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Bmp);
                        imgFormat = ImageFormat.Bmp;
                        break;
                    case "gif":
                        myEncoder = System.Drawing.Imaging.Encoder.Quality;
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Gif);
                        imgFormat = ImageFormat.Gif;
                        break;
                    default:

                        break;
                }

                // Writes photo_<guid>.<ext> into the product folder and hands the same name back
                // through Hf_PictureName, for the caller to store in the picture row.
                bmp.Save(path + "photo_" + name, imgFormat);

                Hf_PictureName.Value = "photo_" + name;
            }

            // Packaging upload: repeats the steps with FileUpload2, Hf_ImageCode2 and
            // Hf_PictureName2, except that it does not change the width.
            if (FileUpload2.HasFile && GeneralUtilities.IsImageFile(FileUpload2.FileName))
            {
                string name = Path.GetFileName(Hf_ImageCode2.Value + FileUpload2.FileName.Substring(FileUpload2.FileName.LastIndexOf(".")));
                if (!Directory.Exists(MapPath(Path_Main)))
                {
                    Directory.CreateDirectory(MapPath(Path_Main));
                }
                string path = Server.MapPath(Path_Main + "/");

                /*Thumb main   *************************************************************************/

                System.Drawing.Bitmap originalBmp = new System.Drawing.Bitmap(FileUpload2.FileContent);

                int actualWidth_Main = originalBmp.Width;  //original image width size
                int actualHeight_Main = originalBmp.Height;  // original image height size 

                double originalSize_Main = (double)actualWidth_Main / actualHeight_Main;

                // The width stays at the original size, so this path only re-encodes. For example,
                // a 1000 x 500 upload gives a ratio of 2.0, and 1000 / 2.0 gives a height of 500
                // again.
                int NewWidth_Main = actualWidth_Main;
                int NewHeight_Main = Convert.ToInt32(NewWidth_Main / originalSize_Main);

                originalBmp.SetResolution(150, 150);
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(originalBmp, NewWidth_Main, NewHeight_Main);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);

                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(originalBmp, 0, 0, NewWidth_Main, NewHeight_Main);


                switch (System.IO.Path.GetExtension(name).Replace(".", "").ToLower())
                {
                    case "jpeg":
                    case "jpg":
                        myEncoder = System.Drawing.Imaging.Encoder.Quality;
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Jpeg);
                        imgFormat = ImageFormat.Jpeg;
                        break;
                    case "png":
                        myEncoder = System.Drawing.Imaging.Encoder.Quality;
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Png);
                        imgFormat = ImageFormat.Png;
                        break;
                    case "bmp":
                        myEncoder = System.Drawing.Imaging.Encoder.Quality;
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Bmp);
                        imgFormat = ImageFormat.Bmp;
                        break;
                    case "gif":
                        myEncoder = System.Drawing.Imaging.Encoder.Quality;
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Gif);
                        imgFormat = ImageFormat.Gif;
                        break;
                    default:

                        break;
                }

                // Uses the same photo_ prefix. The names stay distinct from FileUpload1's because
                // each one comes from its own GUID field.
                bmp.Save(path + "photo_" + name, imgFormat);

                Hf_PictureName2.Value = "photo_" + name;

            }
        }



        /// <summary>
        /// Discards the picture form's edits by returning it to add mode.
        /// </summary>
        protected void BtnCancelPicture_Click(object sender, EventArgs e)
        {
            ResetPicture();
        }


        #endregion

        #region Product specification 
        /// <summary>
        /// Lists the product's specification mappings in DisplayOrder, joined to
        /// SpecificationAttributeLanguages by specification id. A mapping appears once per matching
        /// language row, and OptionName comes through the mapping's option navigation.
        /// </summary>
        private void FillProductSpecification()
        {
            using (BGEntities context = new BGEntities())
            {
                int productID = Convert.ToInt32(HF_ProductID.Value);

                var attr = (from c in context.Product_SpecificationAttribute_Mapping
                            join x in context.SpecificationAttributeLanguages on c.SpecificationID equals x.SpecificationAttributeID
                            where c.ProductId == productID
                            orderby c.DisplayOrder
                            select new
                            {
                                c.Id,
                                c.SpecificationID,
                                c.AttributeTypeId,
                                c.SpecificationAttributeOptionId,
                                OptionName = c.SpecificationAttributeOption.Name,
                                c.CustomValue,
                                x.SpecificationName,
                                c.DisplayOrder

                            }).ToList();


                Repeater_Specification.DataSource = attr;
                Repeater_Specification.DataBind();
            }
        }
        /// <summary>
        /// Loads the options for the specification attribute chosen in DdlSpecificationAttributes.
        /// With no selection, the options list is emptied so no options from an earlier attribute
        /// remain.
        /// </summary>
        private void FillOptions()
        {
            if (!String.IsNullOrEmpty(DdlSpecificationAttributes.SelectedValue))
            {
                using (BGEntities context = new BGEntities())
                {
                    int specificationAttr = Convert.ToInt32(DdlSpecificationAttributes.SelectedValue);
                    var specificationOptions = context.SpecificationAttributeOptions
                        .Where(v => v.SpecificationAttributeId == specificationAttr)
                        .ToList();

                    // DataBinder finds properties ignoring case, so name matches the option's Name
                    // property.
                    DdlSpecificationOptions.DataTextField = "name";
                    DdlSpecificationOptions.DataValueField = "id";
                    DdlSpecificationOptions.DataSource = specificationOptions;
                    DdlSpecificationOptions.DataBind();

                }
            }
            else
            {
                DdlSpecificationOptions.SelectedIndex = -1;
                DdlSpecificationOptions.Items.Clear();
            }
        }



        /// <summary>
        /// Fills the specification drop-down for adding. It lists only specification attributes the
        /// product does not use yet, so this form maps each attribute at most once, and it enables
        /// the list for choosing.
        /// </summary>
        private void FillSpecificationDdl()
        {
            using (BGEntities context = new BGEntities())
            {
                int productID = Convert.ToInt32(HF_ProductID.Value);
                // The ids are loaded into a local list so EF can translate the Contains check in
                // the next query into an IN clause, negated here by the comparison with false.
                var Product_SpecificationIDs = (from pr in context.Product_SpecificationAttribute_Mapping where pr.ProductId == productID select pr.SpecificationID)
                    .ToList();



                var qry = context
                    .SpecificationAttributeLanguages
                    .Where(v => Product_SpecificationIDs.Contains(v.SpecificationAttributeID) == false).ToList();

                DdlAttributes.DataTextField = "SpecificationName";
                DdlSpecificationAttributes.DataTextField = "SpecificationName";
                DdlSpecificationAttributes.DataValueField = "SpecificationAttributeID";
                DdlSpecificationAttributes.DataSource = qry;
                DdlSpecificationAttributes.DataBind();

                DdlSpecificationAttributes.Enabled = true;





            }
        }
        /// <summary>
        /// Edit variant. It lists only the attributes already mapped, so the edited row's attribute
        /// exists as an item, and it disables the list so that attribute cannot be switched while
        /// editing.
        /// </summary>
        private void FillSpecificationDdlEdit()
        {
            using (BGEntities context = new BGEntities())
            {
                int productID = Convert.ToInt32(HF_ProductID.Value);
                var Product_SpecificationIDs = (from pr in context.Product_SpecificationAttribute_Mapping where pr.ProductId == productID select pr.SpecificationID)
                    .ToList();



                var qry = context
                    .SpecificationAttributeLanguages
                    .Where(v => Product_SpecificationIDs.Contains(v.SpecificationAttributeID)).ToList();

                DdlAttributes.DataTextField = "SpecificationName";
                DdlSpecificationAttributes.DataTextField = "SpecificationName";
                DdlSpecificationAttributes.DataValueField = "SpecificationAttributeID";
                DdlSpecificationAttributes.DataSource = qry;
                DdlSpecificationAttributes.DataBind();

                DdlSpecificationAttributes.Enabled = false;

            }
        }

        /// <summary>
        /// Reloads the specification options for the current DdlSpecificationAttributes selection.
        /// </summary>
        protected void DdlAttributes_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillOptions();
        }

        /// <summary>
        /// Returns the specification form to add mode. It clears the edited id and the free text,
        /// relists the unused attributes, and reloads options for the attribute the drop-down now
        /// selects, which is its first item after a fresh bind.
        /// </summary>
        private void ResetSpecification()
        {
            HF_SpecificationID.Value = "";
            TxtSpecificationValue.Text = "";
            FillSpecificationDdl();
            FillOptions();
        }
        /// <summary>
        /// Handles Edit and Delete from the specification grid. CommandArgument holds the mapping
        /// row id.
        /// </summary>
        protected void Repeater_Specification_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Edit":

                    // The edit list must be bound first so the mapping's attribute id exists as an
                    // item when SelectedValue is set below.
                    FillSpecificationDdlEdit();
                    DdlSpecificationAttributes.Enabled = false;
                    using (BGEntities context = new BGEntities())
                    {


                        // Keeping the mapping id in HF_SpecificationID makes the next save update
                        // this row instead of inserting a new one.
                        HF_SpecificationID.Value = Convert.ToString(e.CommandArgument);
                        int specificationID = Convert.ToInt32(HF_SpecificationID.Value);
                        Product_SpecificationAttribute_Mapping specification = context.Product_SpecificationAttribute_Mapping.Where(p => p.Id == specificationID).FirstOrDefault();
                        // Setting the type first lets SpecificationTypeChanged show either the
                        // option panel or the free-text panel for this row.
                        DdlSpecificationType.SelectedValue = Convert.ToString(specification.AttributeTypeId);
                        SpecificationTypeChanged();
                        FillOptions();

                        // Each selection is set only when the stored id is present, so a row
                        // without an option leaves the options list as bound.
                        if (specification.SpecificationID != null)
                            DdlSpecificationAttributes.SelectedValue = Convert.ToString(specification.SpecificationID);
                        if (specification.SpecificationAttributeOptionId != null)
                            DdlSpecificationOptions.SelectedValue = Convert.ToString(specification.SpecificationAttributeOptionId);

                        SpecificationTypeChanged();


                        TxtSpecificationValue.Text = specification.CustomValue;
                        TxtSpecificationDisplayOrder.Text = Convert.ToString(specification.DisplayOrder);



                    }
                    break;
                case "Delete":
                    using (BGEntities context = new BGEntities())
                    {
                        int id = Convert.ToInt32(e.CommandArgument);
                        Product_SpecificationAttribute_Mapping specification = context.Product_SpecificationAttribute_Mapping.Where(p => p.Id == id).FirstOrDefault();

                        // Remove followed by SaveChanges deletes the row. On success, the grid,
                        // the list of unused attributes and the options are refreshed, so the
                        // deleted attribute can be chosen again.
                        context.Product_SpecificationAttribute_Mapping.Remove(specification);

                        if (context.SaveChanges() != -1)
                        {
                            FillProductSpecification();
                            FillSpecificationDdl();
                            FillOptions();
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Adds a specification mapping, or updates the one whose id is in HF_SpecificationID.
        /// </summary>
        protected void BtnSaveSpecification_Click(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {

                Hf_ImageCode.Value = System.Guid.NewGuid().ToString();

                #region new

                if (HF_SpecificationID.Value == "")
                {

                    Product_SpecificationAttribute_Mapping newSpecification = new Product_SpecificationAttribute_Mapping();


                    newSpecification.ProductId = Convert.ToInt32(HF_ProductID.Value);
                    newSpecification.SpecificationID = Convert.ToInt32(DdlSpecificationAttributes.SelectedValue);
                    newSpecification.AttributeTypeId = Convert.ToInt32(DdlSpecificationType.SelectedValue);
                    newSpecification.DisplayOrder = Convert.ToInt32(TxtSpecificationDisplayOrder.Text);

                    // Type 0 stores the chosen option id and type 10 clears it. For any other type
                    // value the option id stays at its default on insert.
                    if (DdlSpecificationType.SelectedValue == "0")
                    {
                        newSpecification.SpecificationAttributeOptionId = Convert.ToInt32(DdlSpecificationOptions.SelectedValue);

                    }
                    if (DdlSpecificationType.SelectedValue == "10")
                    {
                        newSpecification.SpecificationAttributeOptionId = null;

                    }
                    // Custom text is kept only while the free-text panel is visible, which
                    // SpecificationTypeChanged arranges for type 10. Otherwise an empty string is
                    // stored.
                    if (Panel_SpecificationFreeText.Visible)
                        newSpecification.CustomValue = TxtSpecificationValue.Text;
                    else
                        newSpecification.CustomValue = "";

                    // Both flags are set to true on insert and on update; no control on this form
                    // changes them.
                    newSpecification.ShowOnProductPage = true;
                    newSpecification.AllowFiltering = true;




                    context.Product_SpecificationAttribute_Mapping.Add(newSpecification);

                    context.SaveChanges();

                    FillProductSpecification();

                    // ResetSpecification also rebinds the list of unused attributes, so the
                    // attribute just added drops out of it.
                    ResetSpecification();
                }
                #endregion
                #region edit

                else
                {


                    Product_SpecificationAttribute_Mapping editSpecification = new Product_SpecificationAttribute_Mapping();
                    int specificationID = Convert.ToInt32(HF_SpecificationID.Value);
                    editSpecification = context.Product_SpecificationAttribute_Mapping.Where(p => p.Id == specificationID).FirstOrDefault();
                    editSpecification.ProductId = Convert.ToInt32(HF_ProductID.Value);
                    editSpecification.SpecificationID = Convert.ToInt32(DdlSpecificationAttributes.SelectedValue);
                    editSpecification.AttributeTypeId = Convert.ToInt32(DdlSpecificationType.SelectedValue);
                    editSpecification.DisplayOrder = Convert.ToInt32(TxtSpecificationDisplayOrder.Text);

                    // Same type rules as the insert path, except that on edit an unrecognised type
                    // keeps the row's previous option id.
                    if (DdlSpecificationType.SelectedValue == "0")
                    {
                        editSpecification.SpecificationAttributeOptionId = Convert.ToInt32(DdlSpecificationOptions.SelectedValue);

                    }
                    if (DdlSpecificationType.SelectedValue == "10")
                    {
                        editSpecification.SpecificationAttributeOptionId = null;

                    }
                    if (Panel_SpecificationFreeText.Visible)
                        editSpecification.CustomValue = TxtSpecificationValue.Text;
                    else
                        editSpecification.CustomValue = "";

                    editSpecification.ShowOnProductPage = true;
                    editSpecification.AllowFiltering = true;

                    context.SaveChanges();



                    FillProductSpecification();
                    // ResetSpecification calls FillSpecificationDdl, which re-enables the
                    // attribute list that edit mode disabled.
                    ResetSpecification();
                }
                #endregion
            }
        }

        protected void BtnCancelSpecification_Click(object sender, EventArgs e)
        {
            ResetSpecification();
        }
        /// <summary>
        /// Re-runs the panel switch so the visible panel follows DdlSpecificationType.
        /// </summary>
        protected void DdlSpecificationOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            SpecificationTypeChanged();
        }

        /// <summary>
        /// Shows the option panel for type 0 and the free-text panel for type 10. Any other value
        /// leaves both panels as they were.
        /// </summary>
        private void SpecificationTypeChanged()
        {
            switch (DdlSpecificationType.SelectedValue)
            {
                case "0":
                    Panel_SpecificationOption.Visible = true;
                    Panel_SpecificationFreeText.Visible = false;
                    break;

                case "10":
                    Panel_SpecificationOption.Visible = false;
                    Panel_SpecificationFreeText.Visible = true;
                    break;
                default:

                    break;
            }
        }
        #endregion
        #region Product attribute        

        /// <summary>
        /// Binds DdlAttributes to the product attributes not yet mapped to this product and enables
        /// the list for adding.
        /// </summary>
        private void FillAttributeDdl()
        {
            using (BGEntities context = new BGEntities())
            {
                int productID = Convert.ToInt32(HF_ProductID.Value);
                var Product_ProductAttributeIDs = (from pr in context.Product_ProductAttribute_Mapping where pr.ProductId == productID select pr.ProductAttributeId)
                    .ToList();

                var qry = context
                    .ProductAttributeLanguages
                    .Where(v => Product_ProductAttributeIDs.Contains(v.ProductAttributeID) == false).ToList();

                DdlAttributes.DataTextField = "ProductAttributeName";
                DdlAttributes.DataValueField = "ProductAttributeID";
                DdlAttributes.DataSource = qry;
                DdlAttributes.DataBind();

                DdlAttributes.Enabled = true;

            }
        }
        /// <summary>
        /// Edit variant: lists only mapped attributes and disables the list, so the edited row
        /// keeps its attribute.
        /// </summary>
        private void FillAttributeDdlEdit()
        {
            using (BGEntities context = new BGEntities())
            {
                int productID = Convert.ToInt32(HF_ProductID.Value);
                var Product_ProductAttributeIDs = (from pr in context.Product_ProductAttribute_Mapping where pr.ProductId == productID select pr.ProductAttributeId)
                    .ToList();

                var qry = context
                    .ProductAttributeLanguages
                    .Where(v => Product_ProductAttributeIDs.Contains(v.ProductAttributeID)).ToList();

                DdlAttributes.DataTextField = "ProductAttributeName";
                DdlAttributes.DataValueField = "ProductAttributeID";
                DdlAttributes.DataSource = qry;
                DdlAttributes.DataBind();

                DdlAttributes.Enabled = false;

            }
        }

        /// <summary>
        /// Lists the product's attribute mappings with their names, in DisplayOrder. A mapping
        /// repeats once for each matching ProductAttributeLanguages row.
        /// </summary>
        private void FillProductAttribute()
        {
            using (BGEntities context = new BGEntities())
            {
                int productID = Convert.ToInt32(HF_ProductID.Value);




                var attr = (from c in context.Product_ProductAttribute_Mapping
                            join x in context.ProductAttributeLanguages on c.ProductAttributeId equals x.ProductAttributeID
                            where c.ProductId == productID
                            orderby c.DisplayOrder
                            select new
                            {
                                c.Id,
                                c.ProductAttributeId,
                                c.TextPrompt,
                                c.IsRequired,
                                c.AttributeControlTypeId,
                                AttributeName = x.ProductAttributeName,
                                c.DisplayOrder

                            }).ToList();


                Repeater_Attribute.DataSource = attr;
                Repeater_Attribute.DataBind();
            }
        }
        /// <summary>
        /// Clears the attribute form to add mode and proposes the next order number; for example, 2
        /// rows in the grid give 3.
        /// </summary>
        private void ResetAttribute()
        {
            int cnt = Repeater_Attribute.Items.Count + 1;
            HF_AttributeID.Value = "";
            TxtAttributeTextPrompt.Text = "";
            TxtattributeDisplayOrder.Text = Convert.ToString(cnt);
        }

        /// <summary>
        /// Adds a product attribute mapping, or updates the one whose id is in HF_AttributeID.
        /// </summary>
        protected void BtnSaveAttribute_Click(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {

                Hf_ImageCode.Value = System.Guid.NewGuid().ToString();

                #region new

                if (HF_AttributeID.Value == "")
                {

                    Product_ProductAttribute_Mapping newAttribute = new Product_ProductAttribute_Mapping();


                    newAttribute.ProductId = Convert.ToInt32(HF_ProductID.Value);
                    newAttribute.ProductAttributeId = Convert.ToInt32(DdlAttributes.SelectedValue);
                    newAttribute.AttributeControlTypeId = Convert.ToInt32(DdlControlType.SelectedValue);
                    newAttribute.DisplayOrder = Convert.ToInt32(TxtattributeDisplayOrder.Text);
                    newAttribute.TextPrompt = TxtAttributeTextPrompt.Text;



                    context.Product_ProductAttribute_Mapping.Add(newAttribute);

                    context.SaveChanges();

                    FillProductAttribute();
                    // Rebinding the add list removes the attribute just mapped from the choices.
                    FillAttributeDdl();
                    ResetAttribute();
                }
                #endregion
                #region edit

                else
                {


                    var attribute = new Product_ProductAttribute_Mapping();
                    int attrID = Convert.ToInt32(HF_AttributeID.Value);
                    attribute = context.Product_ProductAttribute_Mapping
                        .Where(p => p.Id == attrID).FirstOrDefault();
                    attribute.ProductId = Convert.ToInt32(HF_ProductID.Value);
                    attribute.ProductAttributeId = Convert.ToInt32(DdlAttributes.SelectedValue);
                    attribute.AttributeControlTypeId = Convert.ToInt32(DdlControlType.SelectedValue);
                    attribute.DisplayOrder = Convert.ToInt32(TxtattributeDisplayOrder.Text);
                    attribute.TextPrompt = TxtAttributeTextPrompt.Text;

                    context.SaveChanges();

                    // FillAttributeDdl relists the unused attributes and re-enables the list that
                    // edit mode disabled.
                    FillAttributeDdl();


                    FillProductAttribute();

                    ResetAttribute();
                }
                #endregion
            }
        }

        protected void BtnCancelAttribute_Click(object sender, EventArgs e)
        {
            ResetAttribute();
        }
        /// <summary>
        /// Handles Edit and Delete from the attribute grid. CommandArgument holds the mapping id.
        /// </summary>
        protected void Repeater_Attribute_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Edit":

                    // Binding the mapped attributes first makes the row's attribute a selectable
                    // item before SelectedValue is set.
                    FillAttributeDdlEdit();
                    DdlAttributes.Enabled = false;


                    using (BGEntities context = new BGEntities())
                    {
                        // Storing the mapping id in HF_AttributeID makes the next save update this
                        // row.
                        HF_AttributeID.Value = Convert.ToString(e.CommandArgument);
                        int attrID = Convert.ToInt32(HF_AttributeID.Value);

                        // Reads the mapping joined to its name row. FirstOrDefault takes one row
                        // even if several language rows match.
                        var attr = (from c in context.Product_ProductAttribute_Mapping
                                    join x in context.ProductAttributeLanguages on c.ProductAttributeId equals x.ProductAttributeID
                                    where c.Id == attrID
                                    orderby c.DisplayOrder
                                    select new
                                    {
                                        c.DisplayOrder,
                                        c.ProductAttributeId,
                                        c.AttributeControlTypeId,
                                        c.TextPrompt,
                                        x.ProductAttributeName
                                    }).FirstOrDefault();




                        TxtattributeDisplayOrder.Text = Convert.ToString(attr.DisplayOrder);
                        DdlAttributes.SelectedValue = Convert.ToString(attr.ProductAttributeId);
                        DdlControlType.SelectedValue = Convert.ToString(attr.AttributeControlTypeId);
                        TxtAttributeTextPrompt.Text = attr.TextPrompt;

                    }
                    break;

                case "Delete":
                    using (BGEntities context = new BGEntities())
                    {
                        int id = Convert.ToInt32(e.CommandArgument);
                        Product_ProductAttribute_Mapping attribute = context.Product_ProductAttribute_Mapping.Where(p => p.Id == id).FirstOrDefault();


                        context.Product_ProductAttribute_Mapping.Remove(attribute);
                        // After the delete, the grid is rebound, and the add list is rebound after
                        // the context closes so the freed attribute can be chosen again.
                        context.SaveChanges();



                        FillProductAttribute();


                    }



                    FillAttributeDdl();

                    break;
            }
        }
        #endregion

        protected void DdlSpecificationAttributes_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillOptions();
        }
        /// <summary>
        /// Handler for the Telerik async upload. It saves each accepted file unchanged under a GUID
        /// name in the product folder, inserts a published picture row with order 1, and refreshes
        /// the grid. A file whose name IsImageFile rejects is skipped without creating a row.
        /// </summary>
        protected void RadAsyncUpload1_FileUploaded(object sender, FileUploadedEventArgs e)
        {
            if (!GeneralUtilities.IsImageFile(e.File.FileName))
                return;



            using (BGEntities context = new BGEntities())
            {

                if (!Directory.Exists(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value))
                {
                    Directory.CreateDirectory(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value);
                }

                // The name is a new GUID plus the original extension, so x.jpg becomes <guid>.jpg.
                // Unlike SaveImage, this path adds no photo_ prefix and does no resizing.
                string newName = System.Guid.NewGuid().ToString() + e.File.FileName.Substring(e.File.FileName.LastIndexOf("."));
                e.File.SaveAs(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value + "/" + newName));

                ProductPicture newPic = new ProductPicture();
                newPic.ProductID = Convert.ToInt32(HF_ProductID.Value);
                newPic.PhotoName = newName;
                // The title is a single space and the order is fixed at 1. Both can be changed
                // later through the picture edit form.
                newPic.PhotoTitle = " ";

                newPic.PhotoOrderBy = 1;
                newPic.PhotoURL = GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value + "/" + newName;
                newPic.Publish = true;
                newPic.DateAdded = DateTime.Now;
                newPic.AddedBy = BaseGlobal.UserProfile.UserEntity.Id;
                newPic.DateModified = DateTime.Now;
                newPic.ModifiedBy = BaseGlobal.UserProfile.UserEntity.Id;



                context.ProductPictures.Add(newPic);
                context.SaveChanges();

                FillPictures();
                ResetPicture();
            }
        }
        /// <summary>
        /// Edit loads a picture into the form. Delete removes its row and, after a successful save,
        /// its file.
        /// </summary>
        protected void Repeater_PicturesList_ItemCommand1(object source, RepeaterCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Edit":

                    using (BGEntities context = new BGEntities())
                    {


                        // Storing the picture id in Hf_PictureID makes the next save update this
                        // row instead of adding one.
                        Hf_PictureID.Value = Convert.ToString(e.CommandArgument);
                        int pictureID = Convert.ToInt32(Hf_PictureID.Value);
                        var picture = context.ProductPictures.Where(p => p.PhotoID == pictureID).FirstOrDefault();
                        Hf_PictureName.Value = picture.PhotoName;
                        TxtPictureTitle.Text = picture.PhotoTitle;

                        TxtPictureOrder.Text = Convert.ToString(picture.PhotoOrderBy);
                        // The preview shows the stored URL. Hf_PictureName keeps the current file
                        // name, so a save without a new upload leaves the file as it is.
                        ImgPicture.ImageUrl = picture.PhotoURL;
                        CH_PicturePublished.Checked = Convert.ToBoolean(picture.Publish);
                        BtnPictureDel.Visible = true;
                        RequiredFieldValidator_picture.Visible = false;


                    }
                    break;
                case "Delete":
                    using (BGEntities context = new BGEntities())
                    {
                        int id = Convert.ToInt32(e.CommandArgument);
                        ProductPicture prtPic = context.ProductPictures.Where(p => p.PhotoID == id).FirstOrDefault();


                        context.ProductPictures.Remove(prtPic);
                        if (context.SaveChanges() != -1)
                        {
                            // The file path comes from the stored PhotoURL, read from the entity
                            // after removal; the removed object still holds its property values.
                            if (File.Exists(Server.MapPath(prtPic.PhotoURL)))
                            {
                                File.Delete(Server.MapPath(prtPic.PhotoURL));
                            }
                            FillPictures();
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Packaging counterpart of BtnSavePicture_Click. It uses the second set of controls and
        /// FileUpload2, and new rows get the Packaging picture type and the ShowInHome flag.
        /// </summary>
        protected void BtnSavePicturePakage_Click(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {

                // SaveImage names the FileUpload2 file from Hf_ImageCode2, so a new GUID is set
                // first.
                Hf_ImageCode2.Value = System.Guid.NewGuid().ToString();

                #region new

                if (Hf_PictureID2.Value == "")
                {


                    // SaveImage also processes FileUpload1 if it holds an image in the same post.
                    SaveImage(800, GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value, 0);

                    ProductPicture newPic = new ProductPicture();
                    newPic.ProductID = Convert.ToInt32(HF_ProductID.Value);
                    newPic.PhotoName = Hf_PictureName2.Value;
                    newPic.PhotoTitle = TxtPictureTitle2.Text;
                    newPic.PhotoOrderBy = Convert.ToInt32(TxtPictureOrder2.Text);
                    newPic.PhotoURL = GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value + "/" + Hf_PictureName2.Value;
                    newPic.Publish = CH_PicturePublished2.Checked;
                    newPic.DateAdded = DateTime.Now;
                    newPic.AddedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    newPic.DateModified = DateTime.Now;
                    newPic.ModifiedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    newPic.PhotoTypeID = (int)Utility.ProductPicType.Packaging;
                    // ShowInHome is set only on insert; the edit branch below leaves it unchanged.
                    newPic.ShowInHome = CH_PictureShowInHome.Checked;

                    context.ProductPictures.Add(newPic);




                    context.SaveChanges();

                    FillPictures();
                    ResetPicture();
                }
                #endregion
                #region edit

                else
                {
                    // A new packaging upload replaces the old file. The current file is deleted,
                    // then SaveImage writes the new one and sets Hf_PictureName2.
                    if (FileUpload2.HasFile)
                    {
                        if (File.Exists(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value + "/" + Hf_PictureName2.Value))
                        {
                            File.Delete(Server.MapPath(GeneralUtilities.AppSettings("ProductsImagesUploadPath")) + "/Files/Products/" + HF_ProductID.Value + "/" + Hf_PictureName2.Value);
                        }

                        SaveImage(800, GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value, 0);
                    }



                    ProductPicture ProductPictureModel = new ProductPicture();
                    int pictureID = Convert.ToInt32(Hf_PictureID2.Value);
                    ProductPictureModel = context.ProductPictures.Where(p => p.PhotoID == pictureID).FirstOrDefault();
                    ProductPictureModel.ProductID = Convert.ToInt32(HF_ProductID.Value);
                    ProductPictureModel.PhotoName = Hf_PictureName2.Value;
                    ProductPictureModel.PhotoTitle = TxtPictureTitle2.Text;

                    ProductPictureModel.PhotoOrderBy = Convert.ToInt32(TxtPictureOrder2.Text);
                    ProductPictureModel.PhotoURL = GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + HF_ProductID.Value + "/" + Hf_PictureName2.Value;
                    ProductPictureModel.Publish = CH_PicturePublished2.Checked;
                    ProductPictureModel.DateModified = DateTime.Now;
                    ProductPictureModel.ModifiedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    context.SaveChanges();
                    FillPictures();
                    ResetPicture();
                }
                #endregion
            }
        }

        /// <summary>
        /// Applies the discount percentage to the price boxes and saves the product's price fields
        /// directly, without going through Save. It acts only when the page has an id in its query
        /// string.
        /// </summary>
        protected void Btn_Discount_Click(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {
                if (Request.QueryString["id"] != null)
                {
                    // The hidden field is refreshed from the query string, so it matches the
                    // product being discounted.
                    HF_ProductID.Value = Request.QueryString["id"];



                    int productID = Convert.ToInt32(HF_ProductID.Value);
                    Product product = context.Products.Where(u => u.Id == productID).FirstOrDefault();

                    double price = Convert.ToDouble(TxtPrice.Text);
                    double disc = Convert.ToDouble(TxtDiscountPercentage.Text);

                    // The new price is the price minus the percentage. For example, price 200 with
                    // 25 gives 200 - 200 * 0.25 = 150.
                    double newPrice = price - price * (disc / 100);
                    // The old price divides the new price by 1 - 25 / 100 = 0.75, so 150 / 0.75 =
                    // 200. It recovers the pre-discount price, apart from floating-point rounding.
                    double oldPrice = (newPrice) / (1 - (disc / 100));

                    // The results pass through text and back with Convert.ToDecimal under the
                    // current culture, so the saved values match what the boxes show.
                    TxtPrice.Text = Convert.ToString(newPrice);
                    TxtOldPrice.Text = Convert.ToString(oldPrice);

                    product.Price = Convert.ToDecimal(TxtPrice.Text);
                    product.OldPrice = Convert.ToDecimal(TxtOldPrice.Text);
                    product.DiscountPercentage = Convert.ToDecimal(TxtDiscountPercentage.Text);



                    // Saves only the price, old price and discount percentage. Other form edits
                    // still need Save.
                    context.SaveChanges();
                }
            }
        }
    }
}
