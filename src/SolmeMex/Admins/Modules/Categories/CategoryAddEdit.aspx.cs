/*
 * Backs an admin page that creates, edits and deletes a product category, along with one name,
 * description and meta row per published language, a main image and a banner image. On first load
 * it copies the query-string id into HF_CategoryID, builds the language tabs and the parent
 * drop-down, and then loads any existing values. Later postbacks rely on hidden fields to remember
 * the id, the stored image names and the per-visit GUIDs used to name uploads. Saving writes the
 * category, rebuilds its language rows, stores resized uploads in a folder named after the
 * category id, regenerates the site menu HTML and redirects to the list.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Telerik.Web.UI;
using Common;

namespace SolmeMex.Admins.Modules.Categories
{
    using Language = BelvaNor_Lib.EF.Language;
    public partial class CategoryAddEdit : System.Web.UI.Page
    {
        /// <summary>
        /// Does all of its work on the first request only; on postbacks, the controls and hidden
        /// fields keep their values through view state and posted form data.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // This must run before GetData, because GetData walks the items of
                // RepLanguageTapContant, and those items exist only after the repeater has been
                // bound.
                FillCurrentLanguage();

                // A missing or empty id leaves HF_CategoryID empty, and every later method treats
                // an empty value as "add a new category".
                if (Request.QueryString["id"] != null && Request.QueryString["id"] != "")
                {
                    HF_CategoryID.Value = Request.QueryString["id"];
                }
                // Two fresh GUIDs are generated once per page visit and become the base file names
                // for an uploaded main image and banner, so each visit writes new file names
                // instead of reusing old ones.
                Hf_ImageCode.Value = Guid.NewGuid().ToString();
                Hf_BannerImageCode.Value = Guid.NewGuid().ToString();
                // The order matters: FillParent reads HF_CategoryID, which was set just above, and
                // GetData then sets DdlParentCategory.SelectedValue, which needs those items to be
                // present already.
                FillParent();
                GetData();
            }
        }

        /// <summary>
        /// Binds the same list of published languages to both repeaters, the tab headers and the
        /// tab bodies, so the tab at position N and the panel at position N stand for the same
        /// language.
        /// </summary>
        protected void FillCurrentLanguage()
        {
            using (BGEntities DbContext = new BGEntities())
            {
                // Only rows whose Published flag is true get a tab, so a category's text for an
                // unpublished language is never shown, and it is not written back on save.
                List<Language> lang = DbContext.Languages.Where(w => w.Published == true).ToList();

                RepLanguageTaps.DataSource = lang;
                RepLanguageTaps.DataBind();

                RepLanguageTapContant.DataSource = lang;
                RepLanguageTapContant.DataBind();
            }
        }

        /// <summary>
        /// Fills DdlParentCategory with a fixed first entry whose value is 0, followed by each
        /// top-level category and, through PopulateSublistItem2, its descendants, indented by
        /// depth.
        /// </summary>
        private void FillParent()
        {
            using (BGEntities DbContext = new BGEntities())
            {
                // The value "0" is the same ParentCategoryId that marks a top-level category, so
                // choosing this entry saves the category with no parent.
                ListItem _ListItem = new ListItem();
                _ListItem.Text = "Parent";
                _ListItem.Value = "0";
                DdlParentCategory.Items.Add(_ListItem);

                // The join produces one row for each language row of a category, so a category
                // with names in two languages appears twice, once under each name.
                var p = from x in DbContext.Categories
                        join y in DbContext.CategoryLanguages on x.Id equals y.CategoryID
                        orderby x.DisplayOrder
                        select new { Name = y.CategoryName, Id = x.Id, ParentCategoryId = x.ParentCategoryId };
                var menu_List = p.ToList();

                // When editing, the list is cut down to the rows whose Id equals the edited
                // category's current parent. Only that parent, if it is top-level, and its subtree
                // are then offered.
                if (HF_CategoryID.Value != "")
                {
                    int id = Convert.ToInt32(HF_CategoryID.Value);
                    // FirstOrDefault gives 0 when the edited id is not in the list. A parent id of
                    // 0 matches no category row here, so only the fixed first entry remains.
                    int parent_id = menu_List.Where(f => f.Id == id).Select(s => s.ParentCategoryId).FirstOrDefault();
                    menu_List = menu_List.Where(w => w.Id == parent_id).ToList();
                }

                // Only rows with ParentCategoryId 0 become roots. Deeper categories are added by
                // the recursive call under their own root.
                foreach (var item in menu_List.ToList())
                {
                    if (item.ParentCategoryId == 0)
                    {
                        ListItem _ListItem2 = new ListItem();
                        _ListItem2.Text = item.Name;
                        _ListItem2.Value = Convert.ToString(item.Id);
                        DdlParentCategory.Items.Add(_ListItem2);
                        // Starts the indentation with four underscores for direct children. Each
                        // further level adds two more underscores.
                        PopulateSublistItem2(item.Id, DdlParentCategory, "____", DbContext);
                    }
                }
            }
        }

        /// <summary>
        /// Recursively adds every child of PageID to DDL, depth first and ordered by DisplayOrder,
        /// and prefixes each name with the level string. For example, a child Boots under Shoes is
        /// listed as "____Boots", and its child Winter as "______Winter". This runs one query per
        /// visited node and shares the caller's DbContext.
        /// </summary>
        private void PopulateSublistItem2(int PageID, DropDownList DDL, string level, BGEntities DbContext)
        {
            var p = from x in DbContext.Categories
                    join y in DbContext.CategoryLanguages on x.Id equals y.CategoryID
                    where x.ParentCategoryId == PageID
                    orderby x.DisplayOrder
                    select new { Id = x.Id, Name = y.CategoryName };
            var menu_List = p.ToList();

            // Removing the edited category also drops its whole subtree, because recursion only
            // descends into the rows that are kept. This stops a category from being made its own
            // descendant.
            if (HF_CategoryID.Value != "")
            {
                int id = Convert.ToInt32(HF_CategoryID.Value);
                // Take out current item and child categories
                menu_List = menu_List.Where(w => w.Id != id).ToList();
            }

            // Each entry is added before its children, so the drop-down reads as an indented tree.
            foreach (var item in menu_List)
            {
                ListItem _ListItem = new ListItem();
                _ListItem.Text = level + item.Name;
                _ListItem.Value = Convert.ToString(item.Id);
                DDL.Items.Add(_ListItem);

                // The level string grows by two underscores at each depth.
                PopulateSublistItem2(item.Id, DDL, level + "__", DbContext);
            }
        }

        /// <summary>
        /// When HF_CategoryID holds an id, this copies the category's flags, display order, image
        /// names and per-language texts into the controls. With no id, it sets the page up for
        /// adding and hides the delete buttons.
        /// </summary>
        private void GetData()
        {
            using (BGEntities DbContext = new BGEntities())
            {

                if (HF_CategoryID.Value != "")
                {
                    int Hf_Category_ID = Convert.ToInt32(HF_CategoryID.Value);

                    // The join returns one row per language row of the category, and
                    // FirstOrDefault keeps one of them. The full set of language rows still comes
                    // through CategoryLanguageList.
                    var p = from x in DbContext.Categories
                            join y in DbContext.CategoryLanguages on x.Id equals y.CategoryID
                            where y.CategoryID == Hf_Category_ID
                            orderby x.DisplayOrder
                            select new { CategoryLanguageList = x.CategoryLanguages, ParentCategoryId = x.ParentCategoryId, IncludeInTopMenu = x.IncludeInTopMenu, Published = x.Published, ShowOnHomePage = x.ShowOnHomePage, DisplayOrder = x.DisplayOrder, MainImage = x.MainImage, BannerImage = x.BannerImage, IsSystemCategory = x.IsSystemCategory };
                    var category_Single = p.FirstOrDefault();

                    int ParentCategoryId = category_Single.ParentCategoryId;
                    // This succeeds only because FillParent has already added an item with this
                    // value. A value of 0 selects the fixed first entry.
                    DdlParentCategory.SelectedValue = Convert.ToString(category_Single.ParentCategoryId);
                    CH_IncludeInTopMenu.Checked = category_Single.IncludeInTopMenu;
                    CH_publish.Checked = category_Single.Published;
                    CH_ShowOnHomePage.Checked = category_Single.ShowOnHomePage;
                    TxtDisplayOrder.Text = Convert.ToString(category_Single.DisplayOrder);

                    // An empty MainImage means no main image is stored. The delete button is then
                    // hidden, so there is nothing to delete.
                    if (category_Single.MainImage != "")
                    {
                        Hf_Image.Value = category_Single.MainImage;
                        // The URL points into the same folder that SaveImage writes to: the
                        // configured upload path, then /Files/Products/, then the category id.
                        MainImg.ImageUrl = GeneralUtilities.AppSettings("CategoriesImagesUploadPath") + "/Files/Products/" + HF_CategoryID.Value + "/" + Hf_Image.Value;
                    }
                    else
                    {
                        BtnImgDel.Visible = false;
                    }

                    if (category_Single.BannerImage != "")
                    {
                        Hf_BannerImage.Value = category_Single.BannerImage;
                        BannerImg.ImageUrl = GeneralUtilities.AppSettings("CategoriesImagesUploadPath") + "/Files/Products/" + HF_CategoryID.Value + "/" + Hf_BannerImage.Value;
                    }
                    else
                    {
                        BtnBannerImgDel.Visible = false;
                    }

                    // A system category can still be edited here; only its delete button is
                    // hidden.
                    if (category_Single.IsSystemCategory == true)
                    {
                        Btn_Delete.Visible = false; // If system category user can't delete it 
                    }
                    // Language repeater filling - Start - 
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        TextBox TxtCategoryName = item.FindControl("TxtCategoryName") as TextBox;
                        TextBox TxtCategoryDesc = item.FindControl("TxtCategoryDesc") as TextBox;
                        TextBox TxtMetaDescription = item.FindControl("TxtMetaDescription") as TextBox;
                        TextBox TxtMetaKeywords = item.FindControl("TxtMetaKeywords") as TextBox;
                        HiddenField HF_LanguageID = item.FindControl("HF_LanguageID") as HiddenField;

                        int Hf_languageID = Convert.ToInt32(HF_LanguageID.Value);
                        foreach (CategoryLanguage catLang in category_Single.CategoryLanguageList)
                        {
                            // Each tab panel is matched to its language by comparing the hidden
                            // language id as text. A panel with no matching row keeps its text
                            // boxes empty.
                            if (HF_LanguageID.Value == catLang.LanguageID.ToString())
                            {
                                TxtCategoryName.Text = catLang.CategoryName;
                                TxtCategoryDesc.Text = catLang.CategoryDescription;
                                TxtMetaDescription.Text = catLang.MetaDescription;
                                TxtMetaKeywords.Text = catLang.MetaKeywords;
                            }
                        }
                    }
                    // Language repeater filling - End - 


                }
                else
                {
                    // Add mode: there is no stored category yet, so there are no images to remove
                    // and no row to delete.
                    this.Page.Title = "Add a new category ";
                    Btn_Delete.Visible = false;
                    BtnImgDel.Visible = false;
                    BtnBannerImgDel.Visible = false;
                }
            }
        }

        /// <summary>
        /// Regenerates the desktop and mobile navigation menu HTML for the language whose LangUID
        /// is 2. Call it after any change that affects the category tree.
        /// </summary>
        private void SaveMenu()
        {
            using (BGEntities DbContext = new BGEntities())
            {
                // The query uses LangUID 2, and the same 2 is passed as LanguageID below, so these
                // two values have to stay in step.
                Language azLang = (from lid in DbContext.Languages where lid.LangUID == 2 select lid).FirstOrDefault();
                BelvaNor_Lib.BL.WPM.SaveSiteMenu _writeMenu = new BelvaNor_Lib.BL.WPM.SaveSiteMenu();
                _writeMenu.Language = azLang.UniqueSeoCode;
                _writeMenu.LanguageID = 2;
                // Both menus get the same attribute string, which is written onto the generated
                // list element.
                _writeMenu.SaveMenu_Html(1, "  id='navigation' class='nav navbar-nav col-lg-12 col-md-12 col-sm-12 col-xs-12 no_padding'");
                _writeMenu.SaveMobileMenu_Html(1, "  id='navigation' class='nav navbar-nav col-lg-12 col-md-12 col-sm-12 col-xs-12 no_padding'");
            }

        }

        /// <summary>
        /// Resizes the main upload to the given width while keeping its aspect ratio, saves it as
        /// "photo_" plus the GUID-based file name into Path_Main, and records that name on the
        /// category row. Without an upload, or with a name that IsImageFile rejects, nothing
        /// happens. HF_CategoryID must already hold an existing id.
        /// </summary>
        private void SaveImage(int SetNewWidth_Main, string Path_Main, int SetNewWidth_thumbs = 0, string Path_thumbs = "")
        {
            Encoder myEncoder = Encoder.Quality;
            EncoderParameters myEncoderParameters = new EncoderParameters(1);
            EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 70L);
            myEncoderParameters.Param[0] = myEncoderParameter;
            ImageCodecInfo myImageCodecInfo; myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Jpeg);

            ImageFormat format = ImageFormat.Jpeg;

            if (FileUpload1.HasFile && GeneralUtilities.IsImageFile(FileUpload1.FileName))
            {
                // Builds the stored name from the per-visit GUID plus the upload's text from the
                // last dot onward. For example, "cat.PNG" becomes "<guid>.PNG".
                string fileExtension = Path.GetFileName(Hf_ImageCode.Value + FileUpload1.FileName.Substring(FileUpload1.FileName.LastIndexOf(".")));

                if (!Directory.Exists(MapPath(Path_Main)))
                {
                    Directory.CreateDirectory(MapPath(Path_Main));
                }

                // Path_Main is an application-relative path, and MapPath turns it into the
                // physical folder. The trailing slash lets the file name be appended straight onto
                // it.
                string dosyayolu = Server.MapPath(Path_Main + @"/");
                Bitmap OrjResim = new Bitmap(FileUpload1.FileContent);
                int OrjWidth = OrjResim.Width;
                int OrjHeight = OrjResim.Height;
                // This is width divided by height. A 1600×1200 upload gives 1.333.
                double dblWidthRatio = (double)OrjWidth / (double)OrjHeight;


                int newWidth = SetNewWidth_Main;
                // The height follows the ratio. With a target width of 800, the 1600×1200 example
                // becomes 800×600.
                int newHeigth = Convert.ToInt32(newWidth / dblWidthRatio);
                OrjResim.SetResolution(150F, 150F);
                // The bitmap constructor already scales the image to the new size. DrawImage then
                // paints the original over it again with bicubic interpolation and antialiasing.
                Bitmap Yeniresim = new Bitmap(OrjResim, newWidth, newHeigth);
                Graphics Graphicimg = Graphics.FromImage(Yeniresim);
                Graphicimg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                Graphicimg.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                Graphicimg.DrawImage(OrjResim, 0, 0, newWidth, newHeigth);
                // Only the lower-cased extension decides the output format. For the ".PNG" example
                // the case is "png", so the file is saved as PNG. Any extension not listed keeps
                // the JPEG default set above.
                switch (Path.GetExtension(fileExtension).Replace(".", "").ToLower())
                {
                    case "jpeg":
                    case "jpg":
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Jpeg);
                        format = ImageFormat.Jpeg;
                        break;
                    case "png":
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Png);
                        format = ImageFormat.Png;
                        break;
                    case "bmp":
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Bmp);
                        format = ImageFormat.Bmp;
                        break;
                    case "gif":
                        myImageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Gif);
                        format = ImageFormat.Gif;
                        break;
                }
                // The name saved on disk and the name stored in the database are both "photo_"
                // plus the GUID-based name, so GetData and the delete handler can find the file
                // again.
                Yeniresim.Save(dosyayolu + "photo_" + fileExtension, format);
                Hf_PictureName.Value = "photo_" + fileExtension;

                // Opens its own context and reloads the category by id, so this works the same
                // after an add or an edit.
                using (BGEntities _DbContext = new BGEntities())
                {
                    int cat_Id = Convert.ToInt32(HF_CategoryID.Value);
                    Category category = _DbContext.Categories.Where(x => x.Id == cat_Id).FirstOrDefault();
                    category.MainImage = Hf_PictureName.Value;
                    _DbContext.SaveChanges();
                }

            }


        }

        /// <summary>
        /// Works like SaveImage for the banner upload, with the prefix "Banner_" and the
        /// BannerImage column. It also updates the preview image on the page.
        /// </summary>
        private void SaveBannerImage(int SetNewWidth_Main, string Path_Main, int SetNewWidth_thumbs = 0, string Path_thumbs = "")
        {
            System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
            EncoderParameters myEncoderParameters = new EncoderParameters(1);
            EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 70);
            myEncoderParameters.Param[0] = myEncoderParameter;
            ImageCodecInfo encoder = GeneralUtilities.GetEncoder(ImageFormat.Jpeg);

            System.Drawing.Imaging.ImageFormat format = ImageFormat.Jpeg;

            if (FileUpload_Banner.HasFile && GeneralUtilities.IsImageFile(FileUpload_Banner.FileName))
            {
                string fileExtension = Path.GetFileName(Hf_BannerImageCode.Value + FileUpload_Banner.FileName.Substring(FileUpload_Banner.FileName.LastIndexOf(".")));

                if (!Directory.Exists(this.Page.MapPath(Path_Main)))
                {
                    Directory.CreateDirectory(this.Page.MapPath(Path_Main));
                }

                string dosyayolu = this.Page.Server.MapPath(Path_Main + @"/");
                Bitmap OrjResim = new Bitmap(FileUpload_Banner.FileContent);
                int OrjWidth = OrjResim.Width;
                int OrjHeight = OrjResim.Height;
                double dblWidthRatio = (double)OrjWidth / (double)OrjHeight;


                int newWidth = SetNewWidth_Main;
                // The banner keeps its original height and only its width is set. A 1140×300
                // upload with width 570 becomes 570×300, so the aspect ratio is not preserved.
                int newHeigth = OrjHeight;
                OrjResim.SetResolution(150F, 150F);
                Bitmap Yeniresim = new Bitmap(OrjResim, newWidth, newHeigth);
                Graphics Graphicimg = Graphics.FromImage(Yeniresim);
                Graphicimg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                Graphicimg.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                Graphicimg.DrawImage(OrjResim, 0, 0, newWidth, newHeigth);
                switch (Path.GetExtension(fileExtension).Replace(".", "").ToLower())
                {
                    case "jpeg":
                    case "jpg":
                        encoder = GeneralUtilities.GetEncoder(ImageFormat.Jpeg);
                        format = ImageFormat.Jpeg;
                        break;
                    case "png":
                        encoder = GeneralUtilities.GetEncoder(ImageFormat.Png);
                        format = ImageFormat.Png;
                        break;
                    case "bmp":
                        encoder = GeneralUtilities.GetEncoder(ImageFormat.Bmp);
                        format = ImageFormat.Bmp;
                        break;
                    case "gif":
                        encoder = GeneralUtilities.GetEncoder(ImageFormat.Gif);
                        format = ImageFormat.Gif;
                        break;
                }
                // The banner is written into the same folder as the main image. The different
                // prefix keeps the two file names apart.
                Yeniresim.Save(dosyayolu + "Banner_" + fileExtension, format);

                Hf_BannerImage.Value = "Banner_" + fileExtension;
                BannerImg.Visible = true;
                BannerImg.ImageUrl = Path_Main + Hf_BannerImage.Value;

                // Stores the banner file name on the category row, which GetData later uses to
                // rebuild the banner URL.
                using (BGEntities _DbContext = new BGEntities())
                {
                    int cat_Id = Convert.ToInt32(HF_CategoryID.Value);
                    Category category = _DbContext.Categories.Where(x => x.Id == cat_Id).FirstOrDefault();
                    category.BannerImage = Hf_BannerImage.Value;
                    _DbContext.SaveChanges();

                }



            }



        }


        /// <summary>
        /// Saves the form. In edit mode it updates the existing row and replaces all of its
        /// language rows. In add mode it inserts a new category and its language rows. Both paths
        /// then store any uploads, regenerate the menu and redirect to the list.
        /// </summary>
        protected void BtnSubmit_Click1(object sender, EventArgs e)
        {
            using (BGEntities DbContext = new BGEntities())
            {
                Category _Category = new Category();
                CategoryLanguage _CategoryLanguage = new CategoryLanguage();

                // The hidden id set on first load decides between edit and add.
                if (HF_CategoryID.Value != "")
                {

                    int cat_Id = Convert.ToInt32(HF_CategoryID.Value);
                    // Every existing language row is marked for removal here. They are only
                    // deleted at the SaveChanges call below, together with the category updates,
                    // and are then re-created from the form.
                    DbContext.CategoryLanguages.RemoveRange(DbContext.CategoryLanguages.Where(x => x.CategoryID == cat_Id).ToList());
                    _Category = DbContext.Categories.Where(x => x.Id == cat_Id).FirstOrDefault();
                    var CatLang = DbContext.CategoryLanguages.Where(x => x.CategoryID == cat_Id).FirstOrDefault();
                    int Hf_Category_ID = Convert.ToInt32(HF_CategoryID.Value);
                    _Category.ParentCategoryId = Convert.ToInt32(DdlParentCategory.SelectedValue);
                    _Category.IncludeInTopMenu = CH_IncludeInTopMenu.Checked;
                    _Category.Published = CH_publish.Checked;
                    _Category.ShowOnHomePage = CH_ShowOnHomePage.Checked;
                    _Category.DisplayOrder = Convert.ToInt32(TxtDisplayOrder.Text);
                    _Category.UpdatedOnUtc = DateTime.UtcNow;
                    // This commit applies both the category field updates and the removal of the
                    // old language rows, before any new rows are added.
                    DbContext.SaveChanges();
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        CategoryLanguage _CategoryLanguage2 = new CategoryLanguage();
                        HiddenField HF_LanguageID = item.FindControl("HF_LanguageID") as HiddenField;
                        TextBox TxtCategoryName = item.FindControl("TxtCategoryName") as TextBox;
                        TextBox TxtCategoryDesc = item.FindControl("TxtCategoryDesc") as TextBox;
                        TextBox TxtMetaDescription = item.FindControl("TxtMetaDescription") as TextBox;
                        TextBox TxtMetaKeywords = item.FindControl("TxtMetaKeywords") as TextBox;

                        
                        // Each published-language tab becomes a new language row. Languages
                        // without a tab lose their text, because all rows were removed above.
                        _CategoryLanguage2.CategoryID = _Category.Id;
                        _CategoryLanguage2.LanguageID = Convert.ToInt32(HF_LanguageID.Value);
                        _CategoryLanguage2.CategoryName = TxtCategoryName.Text;
                        _CategoryLanguage2.CategoryDescription = TxtCategoryDesc.Text;
                        _CategoryLanguage2.MetaDescription = TxtMetaDescription.Text;
                        _CategoryLanguage2.MetaKeywords = TxtMetaKeywords.Text;
                        // The save runs inside the loop, so each language row is committed on its
                        // own.
                        DbContext.CategoryLanguages.Add(_CategoryLanguage2);
                        DbContext.SaveChanges();
                    }

                }
                else
                {
                    _Category.ParentCategoryId = Convert.ToInt32(DdlParentCategory.SelectedValue);
                    _Category.IncludeInTopMenu = CH_IncludeInTopMenu.Checked;
                    _Category.Published = CH_publish.Checked;
                    _Category.ShowOnHomePage = CH_ShowOnHomePage.Checked;
                    _Category.DisplayOrder = Convert.ToInt32(TxtDisplayOrder.Text);
                    _Category.Deleted = false;
                    _Category.CreatedOnUtc = DateTime.UtcNow;
                    _Category.UpdatedOnUtc = DateTime.UtcNow;
                    // Not setting Id lets the database assign the key. After SaveChanges, Entity
                    // Framework fills _Category.Id with the new value.
                    DbContext.Categories.Add(_Category);
                    // This commit has to happen before the loop, because each language row needs
                    // the generated _Category.Id as its CategoryID.
                    DbContext.SaveChanges();
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        CategoryLanguage _CategoryLanguage2 = new CategoryLanguage();
                        HiddenField HF_LanguageID = item.FindControl("HF_LanguageID") as HiddenField;
                        TextBox TxtCategoryName = item.FindControl("TxtCategoryName") as TextBox;
                        TextBox TxtCategoryDesc = item.FindControl("TxtCategoryDesc") as TextBox;
                        TextBox TxtMetaDescription = item.FindControl("TxtMetaDescription") as TextBox;
                        TextBox TxtMetaKeywords = item.FindControl("TxtMetaKeywords") as TextBox;

                        _CategoryLanguage2.CategoryID = _Category.Id;
                        _CategoryLanguage2.LanguageID = Convert.ToInt32(HF_LanguageID.Value);
                        _CategoryLanguage2.CategoryName = TxtCategoryName.Text;
                        _CategoryLanguage2.CategoryDescription = TxtCategoryDesc.Text;
                        _CategoryLanguage2.MetaDescription = TxtMetaDescription.Text;
                        _CategoryLanguage2.MetaKeywords = TxtMetaKeywords.Text;
                        DbContext.CategoryLanguages.Add(_CategoryLanguage2);
                        DbContext.SaveChanges();
                    }

                    // The new id is written back to the hidden field because SaveImage and
                    // SaveBannerImage read HF_CategoryID to find both the folder and the row to
                    // update.
                    HF_CategoryID.Value = Convert.ToString(_Category.Id);
                }

                // Main images are resized to 800 px wide, and banners below to 570 px wide. Both
                // go into the /Files/Products/<id> folder that GetData reads from.
                SaveImage(800, GeneralUtilities.AppSettings("CategoriesImagesUploadPath") + "/Files/Products/" + HF_CategoryID.Value, 400, GeneralUtilities.AppSettings("CategoriesImagesUploadPath") + HF_CategoryID.Value + "/Thumbnail");
                SaveBannerImage(570, GeneralUtilities.AppSettings("CategoriesImagesUploadPath") + "/Files/Products/" + HF_CategoryID.Value, 328, GeneralUtilities.AppSettings("CategoriesImagesUploadPath") + HF_CategoryID.Value + "/Thumbnail");

                // The menu is rebuilt after the database changes, so it shows the saved category.
                SaveMenu();
                this.Page.Response.Redirect("/Admins/Modules/Categories/CategoryList");
            }
        }

        /// <summary>
        /// Deletes the category shown on the page: first its language rows, then the category row
        /// itself, and then the menu is regenerated. Image files on disk are left in place.
        /// </summary>
        protected void Btn_Delete_Click1(object sender, EventArgs e)
        {
            using (BGEntities DbContext = new BGEntities())
            {
                int cat_Id = Convert.ToInt32(HF_CategoryID.Value);
                Category _Category = new Category();

                // The language rows are removed and committed before the category row, so none of
                // them still refers to the category when it is deleted.
                DbContext.CategoryLanguages.RemoveRange(DbContext.CategoryLanguages.Where(x => x.CategoryID == cat_Id).ToList());
                DbContext.SaveChanges();

                // The category is looked up by the id in the hidden field. It exists only in edit
                // mode, since the delete button is hidden when adding.
                _Category = DbContext.Categories.Where(x => x.Id == cat_Id).FirstOrDefault();
                DbContext.Categories.Remove(_Category);
                DbContext.SaveChanges();

                SaveMenu();

                this.Page.Response.Redirect("/Admins/Modules/Categories/CategoryList");
            }
        }

        /// <summary>
        /// Removes the main image, but only if its file exists on disk. Otherwise the click does
        /// nothing.
        /// </summary>
        protected void BtnImgDel_Click1(object sender, EventArgs e)
        {
            // Path.GetFileName keeps only the last segment of the stored name, so the path always
            // points at a file directly inside the category's folder.
            if (File.Exists(this.Page.Server.MapPath(GeneralUtilities.AppSettings("CategoriesImagesUploadPath") + "/Files/Products/" + HF_CategoryID.Value + "/" + Path.GetFileName(Hf_Image.Value))))
            {
                using (BGEntities DbContext = new BGEntities())
                {
                    int cat_Id = Convert.ToInt32(HF_CategoryID.Value);
                    Category category = DbContext.Categories.Where(x => x.Id == cat_Id).FirstOrDefault();
                    // The database reference is cleared and committed before the file is deleted.
                    category.MainImage = "";
                    DbContext.SaveChanges();
                    DbContext.Dispose();
                    File.Delete(this.Page.Server.MapPath(GeneralUtilities.AppSettings("CategoriesImagesUploadPath") + "/Files/Products/" + HF_CategoryID.Value + "/" + Path.GetFileName(Hf_Image.Value)));
                    BtnImgDel.Visible = false;
                    // A placeholder image is shown in place of the deleted one, and the delete
                    // button is hidden for the rest of the visit.
                    MainImg.ImageUrl = "~/Files/default-placeholder-300x300.png";
                }
            }
        }

        /// <summary>
        /// Mirrors BtnImgDel_Click1 for the banner, using Hf_BannerImage and clearing the
        /// BannerImage column instead.
        /// </summary>
        protected void BtnBannerImgDel_Click1(object sender, EventArgs e)
        {

            // When the file is not in the category folder, nothing is changed, so a BannerImage
            // value with no matching file stays in the database.
            if (File.Exists(this.Page.Server.MapPath(GeneralUtilities.AppSettings("CategoriesImagesUploadPath") + "/Files/Products/" + HF_CategoryID.Value + "/" + Path.GetFileName(Hf_BannerImage.Value))))
            {
                using (BGEntities DbContext = new BGEntities())
                {
                    int cat_Id = Convert.ToInt32(HF_CategoryID.Value);
                    Category category = DbContext.Categories.Where(x => x.Id == cat_Id).FirstOrDefault();
                    category.BannerImage = "";
                    DbContext.SaveChanges();
                    DbContext.Dispose();
                    File.Delete(this.Page.Server.MapPath(GeneralUtilities.AppSettings("CategoriesImagesUploadPath") + "/Files/Products/" + HF_CategoryID.Value + "/" + Path.GetFileName(Hf_BannerImage.Value)));
                    BtnBannerImgDel.Visible = false;
                    BannerImg.ImageUrl = "~/Files/default-placeholder-300x300.png";
                }
            }
        }
    }
}
