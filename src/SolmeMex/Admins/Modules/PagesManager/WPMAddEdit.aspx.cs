/*
 * Serves an admin form that creates a page, edits a page's settings, or edits a page's body,
 * choosing the mode from query-string values that Page_Load copies into hidden fields on the first
 * request. Getdata fills the form for the chosen mode, after FillParentPages and FillTemplates
 * have filled the dropdowns it selects values in. On save, BtnSaveInfo_Click1 writes the WPM_Pages
 * row through an Entity Framework context. It then calls SaveImage, which needs the page ID to be
 * set. Finally it calls SaveMenu and the sitemap builder before redirecting to the page list.
 * TxtPageName_TextChanged1 sets the name-clash state that the save handler checks first.
 */
using BelvaNor_Lib.BL.WPM;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Security;
using Common;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

using System.Drawing.Imaging;
using System.Linq;
using System.Data;
using System.Text;
using System.Collections.Generic;


namespace SolmeMex.Admins.Modules.PagesManager
{
    using Language = BelvaNor_Lib.EF.Language;
    public partial class WPMAddEdit : System.Web.UI.Page
    {
        #region Page_Load

        /// <summary>
        /// Runs setup only on the first request; on postbacks the hidden fields and control state
        /// already hold the values, and re-running it would overwrite what the user typed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The query-string values are copied into hidden fields so every later postback
                // handler can read them without the query string. Missing keys give empty values,
                // which later code treats as not given.
                Hf_PageID.Value = Request.QueryString["PageID"];
                Hf_ParentID.Value = Request.QueryString["ParentID"];
                Hf_MenuNo.Value = Request.QueryString["MenuNo"];
                Hf_IsMenu.Value = Request.QueryString["IsMenu"];
                Hf_LangID.Value = Request.QueryString["LangID"];
                Hf_EditInfo.Value = Request.QueryString["EditInfo"];
                // A language is required because the parent list, the name check and the menu
                // rebuild all convert Hf_LangID to an int.
                if (Hf_LangID.Value == "")
                {
                    Response.Redirect("WPM.aspx");
                }

                // Both dropdowns must be filled before Getdata, because Getdata assigns
                // SelectedValue on DdlParentPage, and that value must exist among its items.
                FillParentPages();
                FillTemplates();

                // IsMenu "0" hides the menu fields. "1" shows them, preselects the menu number
                // from the query string, and defaults the page to unpublished. Any other value
                // leaves the panel as the markup declares it.
                switch (Hf_IsMenu.Value)
                {
                    case "0":
                        Panel_IsMenuItem.Visible = false;
                        break;
                    case "1":
                        Panel_IsMenuItem.Visible = true;
                        DdlMenuNo.SelectedValue = Hf_MenuNo.Value;
                        DdlPublish.SelectedValue = "False";
                        break;
                    default:

                        break;
                }
                Getdata();
            }
        }

        #endregion

        #region GetData
        /// <summary>
        /// Picks one of three modes. A page ID with EditInfo "1" loads the page's settings. A page
        /// ID with any other EditInfo loads only its body into the editor. No page ID means a new
        /// page, and only the title is set.
        /// </summary>
        private void Getdata()
        {
            using (BGEntities context = new BGEntities())
            {
                // Preselects the parent passed in the query string; in edit-settings mode this is
                // replaced further down by the stored parent, if the page has one.
                if (Hf_ParentID.Value != "")
                {
                    DdlParentPage.SelectedValue = Hf_ParentID.Value;
                }
                if (Hf_PageID.Value != "")
                {
                    int ID = Convert.ToInt32(Hf_PageID.Value);
                    WPM_Pages data = context.WPM_Pages.Where(x => x.Wpm_PageUID == ID).FirstOrDefault();
                    // Templates apply only to new pages, so the template picker is hidden for both
                    // edit modes.
                    Panel_Template.Visible = false;
                    if (Hf_EditInfo.Value == "1")
                    {
                        LblTitle.Text = "Edit " + data.Wpm_PageTitle;
                        // The page name cannot be changed while editing settings; the box is
                        // filled only so it shows and is posted back.
                        TxtPageName.Enabled = false;
                        TxtPageName.Text = data.Wpm_PageName;
                        TxtPageTitle.Text = data.Wpm_PageTitle;
                        TxtPageTitleInMenu.Text = data.Wpm_PageTitleInMenu;
                        TxtWpm_Seo_ChangeFreq.Text = data.Wpm_Seo_ChangeFreq;
                        TxtWpm_Seo_Priority.Text = data.Wpm_Seo_Priority;
                        TxtMetaKeywords.Text = data.Wpm_MetaKeywords;
                        TxtMetaDescription.Text = data.Wpm_MetaDescription;
                        TxtHttpURL.Text = data.Wpm_HttpURL;
                        ddlTarget.SelectedValue = data.Wpm_PageTarget;
                        DdlMenuNo.SelectedValue = data.Wpm_MenuNo.ToString();

                        DdlPublish.SelectedValue = data.Wpm_Publish.ToString();

                        // A null parent means a top-level page, so the dropdown keeps the root
                        // item or the query-string preselection.
                        if (data.Wpm_ParentID != null)
                        {
                            DdlParentPage.SelectedValue = Convert.ToString(data.Wpm_ParentID);
                        }
                        // Images live in a folder named after the page ID, so a stored
                        // "photo_x.jpg" for page 12 resolves to /Files/WPM/12/photo_x.jpg. With no
                        // image, there is nothing to delete and the delete button is hidden.
                        if (data.Wpm_ImageURL != "")
                        {
                            Hf_Image.Value = data.Wpm_ImageURL;
                            MainImg.ImageUrl = "/Files/WPM/" + Hf_PageID.Value + "/" + Hf_Image.Value;
                        }
                        else
                        {
                            BtnImgDel.Visible = false;
                        }
                        Panel_PageInfo.Visible = true;
                        TxtPageTitle.Visible = true;
                        Panel_Content.Visible = false;
                    }
                    else
                    {
                        // Content mode shows only the rich-text editor, so the settings,
                        // external-link and template panels are hidden.
                        RadEditor1.Content = data.Wpm_Content;
                        Panel_ExternalPage.Visible = false;
                        Panel_PageInfo.Visible = false;
                        Panel_Template.Visible = false;
                    }
                }
                else
                {
                    switch (Hf_IsMenu.Value)
                    {
                        case "1":
                            LblTitle.Text = "Insert new menu page";
                            break;
                        default:
                            LblTitle.Text = "Insert new Independent page";
                            break;
                    }

                }
                context.Dispose();
            }
        }
        #endregion

        #region Save Image
        /// <summary>
        /// Stores an uploaded picture for the page in Path_Main and records its file name on the
        /// page row. It does nothing unless a file was uploaded and GeneralUtilities.IsImageFile
        /// accepts its name. Hf_PageID must already hold the saved page's ID, both for the folder
        /// and for the row lookup.
        /// </summary>
        private void SaveImage(int SetNewWidth_Main, string Path_Main)
        {
            System.Drawing.Imaging.Encoder qualityEncoder = System.Drawing.Imaging.Encoder.Quality;
            EncoderParameters encoderParams = new EncoderParameters(1);
            EncoderParameter qualityParameter = new EncoderParameter(qualityEncoder, 70L);
            encoderParams.Param[0] = qualityParameter;
            GeneralUtilities.GetEncoder(ImageFormat.Jpeg);
            ImageFormat imageFormat = ImageFormat.Jpeg;
            Guid imageCode;
            // Keeps the file's code stable across saves: an existing GUID in Hf_ImageCode is
            // reused, otherwise a new one is generated and stored for the file name.
            if (!Guid.TryParse(Hf_ImageCode.Value, out imageCode))
            {
                Hf_ImageCode.Value = Guid.NewGuid().ToString();
            }
            if (FileUpload1.HasFile && GeneralUtilities.IsImageFile(FileUpload1.FileName))
            {
                // Builds the name from the GUID and the uploaded extension, so "team.PNG" becomes
                // "<guid>.PNG". LastIndexOf takes the last dot, so "a.b.jpg" keeps ".jpg".
                string fileName = Path.GetFileName(Hf_ImageCode.Value + FileUpload1.FileName.Substring(FileUpload1.FileName.LastIndexOf(".")));

                // Creates the per-page folder the first time an image is saved for that page.
                if (!Directory.Exists(MapPath(Path_Main)))
                {
                    Directory.CreateDirectory(MapPath(Path_Main));
                }
                string folderPath = Server.MapPath(Path_Main + "/");
                Bitmap originalImage = new Bitmap(FileUpload1.FileContent);
                int originalWidth = originalImage.Width;
                int originalHeight = originalImage.Height;
                // The new height is derived from the aspect ratio with the width kept as-is. For
                // example, 800×600 gives ratio 1.333…, so the height is 800 / 1.333… = 600, and
                // the copy keeps the original size.
                double ratio = (double)originalWidth / originalHeight;
                int newWidth = originalWidth;
                int newHeight = Convert.ToInt32(newWidth / ratio);
                // Sets the DPI metadata to 150 before the copy is made from the original.
                originalImage.SetResolution(150f, 150f);
                Bitmap newImage = new Bitmap(originalImage, newWidth, newHeight);
                Graphics graphics = Graphics.FromImage(newImage);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(originalImage, 0, 0, newWidth, newHeight);
                // The output format follows the lowercased extension, so "PNG" maps to
                // ImageFormat.Png. Any extension not listed renames the file to "<guid>.jpg" and
                // keeps the JPEG format set at the top.
                string extension = Path.GetExtension(fileName).Replace(".", "").ToLower();
                switch (extension)
                {
                    case "jpeg":
                    case "jpg":
                        GeneralUtilities.GetEncoder(ImageFormat.Jpeg);
                        imageFormat = ImageFormat.Jpeg;
                        break;
                    case "png":
                        GeneralUtilities.GetEncoder(ImageFormat.Png);
                        imageFormat = ImageFormat.Png;
                        break;
                    case "bmp":
                        GeneralUtilities.GetEncoder(ImageFormat.Bmp);
                        imageFormat = ImageFormat.Bmp;
                        break;
                    case "gif":
                        GeneralUtilities.GetEncoder(ImageFormat.Gif);
                        imageFormat = ImageFormat.Gif;
                        break;
                    default:
                        fileName = Hf_ImageCode.Value + ".jpg";
                        break;
                }
                // The saved file and the stored name both get the "photo_" prefix, which is the
                // name Getdata later joins onto /Files/WPM/<id>/.
                newImage.Save(folderPath + "photo_" + fileName, imageFormat);
                Hf_Image.Value = "photo_" + fileName;
                MainImg.Visible = true;
                MainImg.ImageUrl = Path_Main + Hf_Image.Value;
                // Writes the new file name onto the page row in a separate context, so this works
                // for both new and edited pages once the ID exists.
                using (BGEntities context = new BGEntities())
                {

                    int ID = Convert.ToInt32(Hf_PageID.Value);
                    WPM_Pages data = context.WPM_Pages.Where(x => x.Wpm_PageUID == ID).FirstOrDefault();
                    data.Wpm_ImageURL = Hf_Image.Value;
                    context.SaveChanges();
                }
            }
        }
        #endregion

        #region FillParentPages

        /// <summary>
        /// Rebuilds the parent dropdown only for IsMenu "1" and "4", which both run the same query.
        /// For other values, the dropdown keeps whatever items the markup supplies.
        /// </summary>
        private void FillParentPages()
        {
            if (Hf_IsMenu.Value == "1")
            {
                using (BGEntities Context = new BGEntities())
                {
                    DdlParentPage.Items.Clear();
                    ListItem TreeRoot = new ListItem();
                    // The root entry has an empty value, which the save handler reads as "no
                    // parent".
                    TreeRoot.Text = "<--Main Page-->";
                    TreeRoot.Value = "";
                    DdlParentPage.Items.Add(TreeRoot);
                    int LangID = Convert.ToInt32(Hf_LangID.Value);
                    int MenuNo = Convert.ToInt32(Hf_MenuNo.Value);
                    // Candidate parents are pages in the same language and menu number that are
                    // not deleted, are menu items, and allow subpages. The loop then keeps only
                    // top-level ones and lets PopulateSublistItem2 add their descendants.
                    var data = (from x in Context.WPM_Pages
                                where x.LangID == LangID & x.Wpm_IsDeleted == false & x.Wpm_IsMenuItem == true & x.Wpm_MenuNo == MenuNo & x.Wpm_EnableSub == true
                                select x).ToList();
                    if (data != null && data.Count != 0)
                    {

                        foreach (var x in data)
                        {
                            if (x.Wpm_ParentID == null)
                            {
                                ListItem item = new ListItem();
                                item.Text = x.Wpm_PageName;
                                item.Value = Convert.ToString(x.Wpm_PageUID);
                                DdlParentPage.Items.Add(item);
                                // Each child is added right after its parent, so the flat list
                                // reads as a tree. For example, Home, About and Team nest as
                                // "Home", "__About", "____Team".
                                PopulateSublistItem2(x.Wpm_PageUID, DdlParentPage, "__", Context);
                            }
                        }
                    }
                    Context.Dispose();
                }
            }
            else if (Hf_IsMenu.Value == "4")
            {
               
                using (BGEntities Context = new BGEntities())
                {
                    DdlParentPage.Items.Clear();
                    ListItem TreeRoot = new ListItem();
                    TreeRoot.Text = "<--Main Page-->";
                    TreeRoot.Value = "";
                    DdlParentPage.Items.Add(TreeRoot);
                    int LangID = Convert.ToInt32(Hf_LangID.Value);
                    int MenuNo = Convert.ToInt32(Hf_MenuNo.Value);
                    var data = (from x in Context.WPM_Pages
                                where x.LangID == LangID & x.Wpm_IsDeleted == false & x.Wpm_IsMenuItem == true & x.Wpm_MenuNo == MenuNo & x.Wpm_EnableSub == true
                                select x).ToList();
                    if (data != null && data.Count != 0)
                    {

                        foreach (var x in data)
                        {
                            if (x.Wpm_ParentID == null)
                            {
                                ListItem item = new ListItem();
                                item.Text = x.Wpm_PageName;
                                item.Value = Convert.ToString(x.Wpm_PageUID);
                                DdlParentPage.Items.Add(item);
                                PopulateSublistItem2(x.Wpm_PageUID, DdlParentPage, "__", Context);
                            }
                        }
                    }
                    Context.Dispose();
                }
            }
        }
        /// <summary>
        /// Adds the children of PageID depth-first, using the same filters as the top level. Each
        /// recursion level prefixes names with two more underscores. It runs one query per visited
        /// page on the caller's context.
        /// </summary>
        private void PopulateSublistItem2(int PageID, DropDownList DDL, string level, BGEntities DbContext)
        {
            int LangID = Convert.ToInt32(Hf_LangID.Value);
            int MenuNo = Convert.ToInt32(Hf_MenuNo.Value);
            var List = (from x in DbContext.WPM_Pages
                        where x.Wpm_ParentID == PageID & x.LangID == LangID & x.Wpm_IsDeleted == false & x.Wpm_IsMenuItem == true & x.Wpm_MenuNo == MenuNo & x.Wpm_EnableSub == true
                        select x).ToList();
            if (List != null)
            {
                foreach (var item in List)
                {
                    ListItem listItem = new ListItem();
                    listItem.Text = level + item.Wpm_PageName;
                    listItem.Value = Convert.ToString(item.Wpm_PageUID);
                    DDL.Items.Add(listItem);

                    // Recursing before moving to the next sibling puts a page's whole subtree
                    // directly under it in the list.
                    PopulateSublistItem2(item.Wpm_PageUID, DDL, level + "__", DbContext);
                }
            }
        }
        #endregion

        #region GetTemplateLayout
        private void GetTemplateLayout()
        {
            string IDstring = ddlTemplates.SelectedValue;
            if (IDstring != "")
            {
                StreamReader streamReader = new StreamReader(Request.MapPath(Request.ApplicationPath) + "/Files/WPM_Layout/" + IDstring + ".aspx", System.Text.Encoding.UTF8);
                string layoutHtml = streamReader.ReadToEnd();
                streamReader.Close();
                RadEditor1.Content = layoutHtml.Replace("@@@Title@@@", TxtPageTitle.Text);
            }
            RadEditor1.Visible = true;
        }
        /// <summary>
        /// Builds the template list in memory: a "Blank Page" row followed by numbered templates.
        /// The dropdown's value is the Img column, which GetTemplateLayout uses as the layout file
        /// name.
        /// </summary>
        private void FillTemplates()
        {
            DataTable dt = new DataTable();
            dt.TableName = "Layouts";
            dt.Columns.Add("id");
            dt.Columns.Add("Name");
            dt.Columns.Add("Img");
            DataRow dr = dt.NewRow();
            dr["id"] = "00";
            dr["Name"] = "Blank Page";
            dr["Img"] = "wpm_layout_00";
            dt.Rows.Add(dr);
            // Six rows are added, i = 0 to 5, shown as "Template 1" to "Template 6".
            for (int i = 0; i <= 5; i++)//รายการ template ที่มี 
            {
                dr = dt.NewRow();
                dr["id"] = (i + 1).ToString();
                dr["Name"] = "Template " + (i + 1).ToString();
                // Pads the number to two digits. For i below 9, a "0" is added, so i = 0 gives
                // "wpm_layout_01"; from i = 9 the number is used as-is, e.g. "wpm_layout_10".
                if (i >= 9)
                {
                    dr["Img"] = "wpm_layout_" + (i + 1).ToString();
                }
                else
                {
                    dr["Img"] = "wpm_layout_0" + (i + 1).ToString();
                }
                dt.Rows.Add(dr);
            }
            ddlTemplates.DataTextField = "Name";
            ddlTemplates.DataValueField = "Img";
            ddlTemplates.DataSource = dt;
            ddlTemplates.DataBind();
        }
        #endregion
        /// <summary>
        /// Regenerates the stored menu HTML for the current language after a page change. It needs
        /// the language row for its SEO code. Menu "1" rebuilds both the desktop and mobile menus,
        /// menu "2" only its own menu, and other menu numbers rebuild nothing.
        /// </summary>
        private void SaveMenu()
        {
            using (BGEntities context = new BGEntities())
            {
                SaveSiteMenu MainMenu = new SaveSiteMenu();
                int LangID = Convert.ToInt32(Hf_LangID.Value);
                Language language = context.Languages.Where(x => x.LangUID == LangID).FirstOrDefault();
                MainMenu.Language = language.UniqueSeoCode;
                MainMenu.LanguageID = Convert.ToInt32(Hf_LangID.Value);
                switch (Hf_MenuNo.Value)
                {
                    case "1":
                        MainMenu.SaveMenu_Html(1, "  class='nav navbar-nav'");
                        MainMenu.SaveMobileMenu_Html(1, " id=\"navigation\" class=\"nav-main\"");
                        break;
                    case "2":
                        MainMenu.SaveMenu_Html(2, " id=\"navigation\" class=\"nav-main\"");
                        break;
                }
                context.Dispose();
            }
        }

        #region Event

        #region BtnSaveInfo_Click

        /// <summary>
        /// Saves the form in the same three modes as Getdata: insert when there is no page ID,
        /// settings update when EditInfo is "1", otherwise a body update with an archived copy.
        /// </summary>
        protected void BtnSaveInfo_Click1(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {
                // Blocks the save while the name check from TxtPageName_TextChanged1 shows a
                // clash.
                if (LblNameNotAvailable.Visible == true)
                {
                    TxtPageName.Focus();
                    return;
                }
                // The audit fields below read the current user's ID, so a missing profile sends
                // the user to logout instead.
                if (BaseGlobal.UserProfile == null)
                {
                    Response.Redirect("/Admins/Logout.aspx");
                    return;
                }
                if (Hf_PageID.Value == "")
                {
                    // A second guard for inserts: txtPageNameFound holds the clashing name found
                    // by the last check, so saving that same name again stops here silently.
                    if (txtPageNameFound.Text == TxtPageName.Text) return;
                    WPM_Pages data = new WPM_Pages();
                    // An empty selection is the root item and leaves the parent null, making a
                    // top-level page.
                    if (DdlParentPage.SelectedValue != "")
                    {
                        data.Wpm_ParentID = Convert.ToInt32(DdlParentPage.SelectedValue);
                    }
                    data.LangID = Convert.ToInt32(Hf_LangID.Value);
                    data.Wpm_PageName = TxtPageName.Text;
                    data.Wpm_PageTitle = TxtPageTitle.Text;
                    data.Wpm_PageTitleInMenu = TxtPageTitleInMenu.Text;
                    data.Wpm_Seo_ChangeFreq = TxtWpm_Seo_ChangeFreq.Text;
                    data.Wpm_Seo_Priority = TxtWpm_Seo_Priority.Text;
                    data.Wpm_MetaKeywords = TxtMetaKeywords.Text;
                    data.Wpm_MetaDescription = TxtMetaDescription.Text;
                    data.Wpm_Seo_ChangeFreq = "";
                    data.Wpm_Seo_Priority = "";
                    data.Wpm_HttpURL = TxtHttpURL.Text;
                    data.Wpm_PageTarget = ddlTarget.SelectedValue;
                    // IsMenu "1" and "3" mark the page as a menu item; every other mode stores it
                    // as an independent page.
                    if (Hf_IsMenu.Value == "1" || Hf_IsMenu.Value == "3")
                    {
                        data.Wpm_IsMenuItem = true;
                    }
                    else
                    {
                        data.Wpm_IsMenuItem = false;
                    }

                    data.Wpm_Content = RadEditor1.Content;

                    // New pages get default flags: active, not deleted, and open to edit, delete,
                    // preview and subpages. Because subpages are enabled, the page can later
                    // appear as a parent in FillParentPages.
                    data.Wpm_EnableChangeTemplate = false;
                    data.Wpm_IsActive = true;
                    data.Wpm_IsDeleted = false;
                    data.Wpm_EnableDelete = true;
                    data.Wpm_EnableEdit = true;
                    data.Wpm_EnableEditInfo = true;
                    data.Wpm_EnablePreview = true;
                    data.Wpm_EnableSub = true;
                    data.Wpm_MenuNo = Convert.ToInt32(DdlMenuNo.SelectedValue);
                    data.Wpm_Publish = Convert.ToBoolean(DdlPublish.SelectedValue);
                    data.Wpm_DisplayOrder = 1;
                    data.Wpm_MenuNo = Convert.ToInt32(DdlMenuNo.SelectedValue);
                    data.AddedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    data.DateAdded = DateTime.Now;
                    data.DateModified = DateTime.Now;
                    context.WPM_Pages.Add(data);
                    // Saving first makes the database assign Wpm_PageUID. SaveImage needs that ID
                    // in Hf_PageID for its folder and row lookup, so these steps must stay in this
                    // order.
                    context.SaveChanges();

                    Hf_PageID.Value = data.Wpm_PageUID.ToString();
                    SaveImage(509, "/Files/WPM/" + Hf_PageID.Value);
                    // The menu HTML and the sitemap are rebuilt after the row is committed, so
                    // they include the new page.
                    SaveMenu();

                    SaveSiteMenu.CreateSitemapXML();
                    Response.Redirect("/Admins/Modules/Pagesmanager/WPM");

                }
                else if (Hf_EditInfo.Value == "1")
                {

                    WPM_Pages data = new WPM_Pages(); int ID = Convert.ToInt32(Hf_PageID.Value);
                    data = context.WPM_Pages.Where(x => x.Wpm_PageUID == ID).FirstOrDefault();
                    data.Wpm_PageName = TxtPageName.Text;
                    // An empty parent selection skips this line, so choosing the root item keeps
                    // whatever parent the page already had.
                    if (DdlParentPage.SelectedValue != "")
                    {
                        data.Wpm_ParentID = Convert.ToInt32(DdlParentPage.SelectedValue);
                    }
                    data.Wpm_PageTitle = TxtPageTitle.Text;
                    data.Wpm_PageTitleInMenu = TxtPageTitleInMenu.Text;
                    data.Wpm_Seo_ChangeFreq = TxtWpm_Seo_ChangeFreq.Text;
                    data.Wpm_Seo_Priority = TxtWpm_Seo_Priority.Text;
                    data.Wpm_MetaKeywords = TxtMetaKeywords.Text;
                    data.Wpm_MetaDescription = TxtMetaDescription.Text;
                    data.Wpm_HttpURL = TxtHttpURL.Text;
                    data.Wpm_PageTarget = ddlTarget.SelectedValue;
                    // The menu-item flag is recomputed from the current IsMenu mode, using the
                    // same rule as insert.
                    if (Hf_IsMenu.Value == "1" || Hf_IsMenu.Value == "3")
                    {
                        data.Wpm_IsMenuItem = true;
                    }
                    else
                    {
                        data.Wpm_IsMenuItem = false;
                    }
                    data.Wpm_MenuNo = Convert.ToInt32(DdlMenuNo.SelectedValue);
                    data.Wpm_Publish = Convert.ToBoolean(DdlPublish.SelectedValue);
                    data.ModifiedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    data.DateAdded = DateTime.Now;
                    data.DateModified = DateTime.Now;

                    context.SaveChanges();
                    // The image step runs after the settings are committed; with no upload, it
                    // leaves Wpm_ImageURL as it was.
                    SaveImage(509, "/Files/WPM/" + Hf_PageID.Value);
                    SaveMenu();

                    SaveSiteMenu.CreateSitemapXML();
                    Response.Redirect("/Admins/Modules/Pagesmanager/WPM");

                }
                else
                {
                    // Before the body is overwritten, the old content is copied into WPM_Archives.
                    // Both changes are written by one SaveChanges call.
                    WPM_Archives archive = new WPM_Archives();
                    WPM_Pages data = new WPM_Pages(); int ID = Convert.ToInt32(Hf_PageID.Value);
                    data = context.WPM_Pages.Where(x => x.Wpm_PageUID == ID).FirstOrDefault();
                    archive.ArchivesDate = DateTime.Now;
                    archive.Wpm_PageID = ID;
                    archive.ArchivesContent = data.Wpm_Content;
                    context.WPM_Archives.Add(archive);
                    data.Wpm_Content = RadEditor1.Content;
                    data.ModifiedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    data.DateModified = DateTime.Now;
                    context.SaveChanges();
                    // These resets run just before the redirect, which ends the request.
                    Hf_PageID.Value = "";
                    FillParentPages();
                    ddlTemplates.Items[0].Selected = true;
                    Response.Redirect("/Admins/Modules/Pagesmanager/WPM");

                }
            }
        }
        #endregion

        #region ddlTemplates_SelectedIndexChanged


        /// <summary>
        /// Loading the layout on every template change replaces any content already typed in the
        /// editor.
        /// </summary>
        protected void ddlTemplates_SelectedIndexChanged1(object sender, EventArgs e)
        {
            GetTemplateLayout();
        }
        #endregion

        #region BtnCancel_Click

        protected void BtnCancel_Click1(object sender, EventArgs e)
        {
            Response.Redirect("/Admins/Modules/PagesManager/WPM");
        }
        #endregion

        #region TxtPageName_TextChanged

        /// <summary>
        /// Checks whether the typed name is already used by another page in the same language. When
        /// editing, the current page is excluded so it does not clash with itself. The result is
        /// shown with the two labels and recorded in txtPageNameFound, which BtnSaveInfo_Click1
        /// reads.
        /// </summary>
        protected void TxtPageName_TextChanged1(object sender, EventArgs e)
        {
            using (BGEntities context = new BGEntities())
            {
                // Clears the previous result first, so a name that is now free removes the earlier
                // block.
                txtPageNameFound.Text = "";

                LblNameAvailable.Visible = false;
                LblNameNotAvailable.Visible = false;
                if (Hf_PageID.Value != "")
                {
                    int PageID = Convert.ToInt32(Hf_PageID.Value);
                    int lang_id = Convert.ToInt32(Hf_LangID.Value);
                    var data = context.WPM_Pages.Where(p => p.Wpm_PageName == TxtPageName.Text && p.Wpm_PageUID != PageID && p.LangID == lang_id).ToList();

                    if ((data != null) & (data.Count != 0))
                    {
                        // Only the first clashing row is needed; its name is kept so the insert
                        // path can match it against the box.
                        txtPageNameFound.Text = data[0].Wpm_PageName;
                        LblNameNotAvailable.Visible = true;
                    }
                    else
                    {
                        LblNameAvailable.Visible = true;
                    }
                }
                else
                {
                    // On insert there is no page to exclude, so any page in the language with this
                    // name counts as a clash.
                    int lang_id = Convert.ToInt32(Hf_LangID.Value);
                    var data = context.WPM_Pages.Where(p => p.Wpm_PageName == TxtPageName.Text && p.LangID == lang_id).ToList();

                    if ((data != null) & (data.Count != 0))
                    {
                        txtPageNameFound.Text = data[0].Wpm_PageName;
                        LblNameNotAvailable.Visible = true;
                    }
                    else
                    {
                        LblNameAvailable.Visible = true;
                    }
                }
                context.Dispose();
            }
        }

        #endregion


        #endregion
    }
}
