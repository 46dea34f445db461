/*
 * An admin Web Forms page for creating, editing and deleting a brand, with a name, email and
 * description per language and an optional logo image. On the first request, Page_Load binds the
 * published languages into two repeaters, copies the brand id from the query string into
 * HF_BrandID, makes a fresh GUID in Hf_LogoCode and fills the form. The hidden fields carry state
 * across postbacks. HF_BrandID chooses between add and edit, Hf_LogoCode names the uploaded file
 * and Hf_Logo holds the current logo file name. Submit saves the brand and its language rows, then
 * SaveImage resizes any uploaded logo, writes it to disk and records it on the brand before
 * redirecting. Delete removes the brand's products and their related rows, then the brand.
 */
using BelvaNor_Lib.EF;
using Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins.Modules.BrandsProduct
{
    public partial class BrandAddEdit : Page
    {
        protected Button BtnSubmit;
        protected HyperLink BtnCancel;
        protected LinkButton Btn_Delete;
        protected ScriptManager ScriptManager1;
        protected HiddenField HF_TabId;
        protected Repeater RepLanguageTaps;
        protected Repeater RepLanguageTapContant;
        protected FileUpload FileUpload1;
        protected System.Web.UI.WebControls.Image MainImg;
        protected LinkButton BtnImgDel;
        protected HiddenField Hf_Logo;
        protected HiddenField Hf_LogoCode;
        protected CheckBox CH_Active;
        protected CheckBox CH_ShowOnHome;
        protected TextBox TxtDisplayOrder;
        protected HiddenField HF_BrandID;

        /// <summary>
        /// Setup runs only on the first GET; postbacks keep values through view state.
        /// FillCurrentLanguage must run before GetData, because GetData walks
        /// RepLanguageTapContant.Items to fill text boxes, and there are no items until the
        /// repeater is bound.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                FillCurrentLanguage();
                // An id in the query string switches the page to edit mode. Without one,
                // HF_BrandID stays empty and GetData sets up add mode instead.
                if (!string.IsNullOrEmpty(Request.QueryString["id"]) && Request.QueryString["id"] != "")
                {
                    HF_BrandID.Value = Request.QueryString["id"];
                }
                // A new GUID is made once per page visit and kept across postbacks, so the saved
                // logo gets a unique name, such as "photo_" plus the GUID plus ".png".
                Hf_LogoCode.Value = Guid.NewGuid().ToString();
                GetData();
            }
        }
        /// <summary>
        /// Both repeaters get the same list, so header tab i and content item i refer to the same
        /// language. Each content item carries that language's id in HF_LanguageID.
        /// </summary>
        protected void FillCurrentLanguage()
        {
            using (var ctx = new BGEntities())
            {
                // Only published languages get a tab, so submit also writes language rows only for
                // them.
                var currentLanguage = ctx.Languages.Where(w => w.Published == true).ToList();
                RepLanguageTaps.DataSource = currentLanguage;
                RepLanguageTaps.DataBind();
                RepLanguageTapContant.DataSource = currentLanguage;
                RepLanguageTapContant.DataBind();
            }
        }
        private void GetData()
        {
            using (var ctx = new BGEntities())
            {
                // An empty HF_BrandID means add mode; any other value must parse as an int.
                if (HF_BrandID.Value != "")
                {
                    int Brand_Id = Convert.ToInt32(HF_BrandID.Value);
                    // The join returns a brand only if it has at least one BrandLanguage row.
                    // BrandLanguageList holds the brand's whole language collection, which is
                    // matched against the tabs in memory below.
                    var model = (from x in ctx.Brands
                                 join y in ctx.BrandLanguages on x.Id equals y.BrandID
                                 where x.Id == Brand_Id && y.BrandID == Brand_Id
                                 orderby x.DisplayOrder
                                 select new
                                 {
                                     BrandLanguageList = x.BrandLanguages,
                                     x.Active,
                                     x.ShowOnHome,
                                     x.DisplayOrder,
                                     x.LogoImage,
                                     x.LogoImageURL

                                 }).FirstOrDefault();
                    CH_Active.Checked = model.Active;
                    CH_ShowOnHome.Checked = model.ShowOnHome;
                    TxtDisplayOrder.Text = Convert.ToString(model.DisplayOrder);
                    // A non-empty LogoImage shows the stored image and is copied into Hf_Logo,
                    // which the image delete handler uses to build the file path. Otherwise the
                    // image delete button is hidden.
                    if (model.LogoImage != "")
                    {
                        Hf_Logo.Value = model.LogoImage;
                        MainImg.ImageUrl = model.LogoImageURL;
                    }
                    else
                    {
                        BtnImgDel.Visible = false;
                    }
                    // Each language tab looks for the row whose LanguageID equals its hidden id. A
                    // tab with no matching row keeps empty text boxes.
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        TextBox BrandName = item.FindControl("TxtBrandName") as TextBox;
                        TextBox BrandEmail = item.FindControl("TxtBrandEmail") as TextBox;
                        TextBox BrandDesc = item.FindControl("TxtBrandDesc") as TextBox;
                        HiddenField LanguageId = item.FindControl("HF_LanguageID") as HiddenField;
                        int Languagecode = Convert.ToInt32(LanguageId.Value);
                        foreach (var LModel in model.BrandLanguageList)
                        {
                            if (LanguageId.Value == LModel.LanguageID.ToString())
                            {
                                BrandName.Text = LModel.BrandName;
                                BrandDesc.Text = LModel.BrandDescription;
                                BrandEmail.Text = LModel.Email;
                            }
                        }
                    }
                }
                else
                {
                    // In add mode there is nothing to delete yet, so both delete buttons are
                    // hidden.
                    Page.Title = "Add a new Brand ";
                    Btn_Delete.Visible = false;
                    BtnImgDel.Visible = false;
                }
            }
        }

        /// <summary>
        /// Resizes the uploaded image to width SetNewWidth_Main while keeping the aspect ratio. It
        /// saves the result with a "photo_" prefix under Path_Main, then stores the file name and
        /// URL on the brand. It does nothing when no file was posted or when
        /// GeneralUtilities.IsImageFile rejects the name.
        /// </summary>
        private void SaveImage(int SetNewWidth_Main, string Path_Main, int SetNewWidth_thumbs = 0, string Path_thumbs = "")
        {
            // Create an Encoder object based on the GUID

            // for the Quality parameter category.
            System.Drawing.Imaging.Encoder myEncoder =
                System.Drawing.Imaging.Encoder.Quality;

            // Create an EncoderParameters object.
            // An EncoderParameters object has an array of EncoderParameter
            // objects. In this case, there is only one
            // EncoderParameter object in the array.
            EncoderParameters myEncoderParameters = new EncoderParameters(1);

            EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 70L);
            myEncoderParameters.Param[0] = myEncoderParameter;

            // Get an ImageCodecInfo object that represents the JPEG codec.
            ImageCodecInfo imageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Jpeg);
            ImageFormat Format = ImageFormat.Jpeg;
            if (FileUpload1.HasFile && GeneralUtilities.IsImageFile(FileUpload1.FileName))
            {
                // The name is the GUID plus the uploaded file's extension: "logo.PNG" with GUID g
                // becomes "g.PNG". LastIndexOf keeps only the final extension of a name such as
                // "a.b.jpg".
                string img_2_BeSaved = Path.GetFileName(Hf_LogoCode.Value + FileUpload1.FileName.Substring(FileUpload1.FileName.LastIndexOf(".")));
                // The brand's folder is created on its first upload.
                if (!Directory.Exists(Page.MapPath(Path_Main)))
                {
                    Directory.CreateDirectory(Page.MapPath(Path_Main));
                }
                string MainFilePath = Page.Server.MapPath(Path_Main + "/");
                System.Drawing.Bitmap loBMP = new System.Drawing.Bitmap(FileUpload1.FileContent);
                Int32 lnOldWidth = loBMP.Width;
                Int32 lnOldHeight = loBMP.Height;
                // The height follows from the aspect ratio. For a 1000x400 upload, the ratio is
                // 2.5, so a width of 500 gives a height of 200.
                Double ratio = (double)lnOldWidth / (double)lnOldHeight;
                Int32 lnNewWidth = SetNewWidth_Main;
                Int32 lnNewHeight = Convert.ToInt32(lnNewWidth / ratio);
                loBMP.SetResolution(150.0F, 150.0F);
                // The Bitmap constructor already scales to the new size. DrawImage then redraws
                // the source over it using the anti-alias and bicubic settings.
                System.Drawing.Bitmap lnBMP = new System.Drawing.Bitmap(loBMP, lnNewWidth, lnNewHeight);
                //load BMP
                var lngrep = System.Drawing.Graphics.FromImage(lnBMP);
                lngrep.SmoothingMode = SmoothingMode.AntiAlias;
                lngrep.InterpolationMode = InterpolationMode.HighQualityBicubic;
                lngrep.DrawImage(loBMP, 0, 0, lnNewWidth, lnNewHeight); //draw BMP
                // The extension is lowercased, so "PNG" matches "png". Any extension not listed
                // keeps the JPEG codec and format set above.
                String ext = Path.GetExtension(img_2_BeSaved).Replace(".", "").ToLower();
                switch (ext)
                {
                    case "jpeg":
                    case "jpg":
                        imageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Jpeg);
                        Format = ImageFormat.Jpeg;
                        break;
                    case "png":
                        imageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Png);
                        Format = ImageFormat.Png;
                        break;
                    case "bmp":
                        imageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Bmp);
                        Format = ImageFormat.Bmp;
                        break;
                    case "gif":
                        imageCodecInfo = GeneralUtilities.GetEncoder(ImageFormat.Gif);
                        Format = ImageFormat.Gif;
                        break;
                }
                //save new file
                lnBMP.Save(MainFilePath + "photo_" + img_2_BeSaved, Format);
                // Hf_Logo and MainImg are updated so the page reflects the new logo on the same
                // request.
                Hf_Logo.Value = "photo_" + img_2_BeSaved;
                MainImg.Visible = true;
                MainImg.ImageUrl = Path_Main + Hf_Logo.Value;
                using (var ctx = new BGEntities())
                {
                    // HF_BrandID always holds an id here, because submit inserts a new brand
                    // before calling SaveImage.
                    int Brand_ID = Convert.ToInt32(HF_BrandID.Value);
                    var Brand = ctx.Brands.Where(x => x.Id == Brand_ID).FirstOrDefault();
                    Brand.LogoImage = Hf_Logo.Value;
                    // LogoImageURL is the value GetData later assigns to MainImg when the brand is
                    // edited again.
                    Brand.LogoImageURL = GeneralUtilities.AppSettings("BrandsImagesUploadPath") + "/" + HF_BrandID.Value + "/" + Hf_Logo.Value;
                    ctx.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Acts only if the logo file exists in the brand's folder. It clears LogoImage in the
        /// database, deletes the file, hides the button and shows the placeholder image.
        /// </summary>
        private void BtnImgDel_Click(object sender, EventArgs e)
        {
            // Path.GetFileName keeps only the file name from Hf_Logo, so the path always points
            // inside the brand's own folder.
            if (File.Exists(Page.Server.MapPath(GeneralUtilities.AppSettings("BrandsImagesUploadPath") + "/" + HF_BrandID.Value + "/" + Path.GetFileName(Hf_Logo.Value))))
            {
                using (var ctx = new BGEntities())
                {
                    int Brand_ID = Convert.ToInt32(HF_BrandID.Value);
                    var Brand = ctx.Brands.Where(x => x.Id == Brand_ID).FirstOrDefault();
                    Brand.LogoImage = "";
                    ctx.SaveChanges();
                    ctx.Dispose();

                    File.Delete(Page.Server.MapPath(GeneralUtilities.AppSettings("BrandsImagesUploadPath") + "/" + HF_BrandID.Value + "/" + Path.GetFileName(Hf_Logo.Value)));
                    BtnImgDel.Visible = false;
                    MainImg.ImageUrl = "~/Files/default-placeholder-300x300.png";
                }
            }
        }

        /// <summary>
        /// Edit mode updates the existing brand and replaces its language rows, while add mode
        /// inserts a new brand first. Both paths then handle the logo and return to the list.
        /// </summary>
        protected void BtnSubmit_Click1(object sender, EventArgs e)
        {
            using (var ctx = new BGEntities())
            {
                Brand _Brand = new Brand();
                BrandLanguage _BrandLanguage = new BrandLanguage();
                if (HF_BrandID.Value != "")
                {
                    int Brand_ID = Convert.ToInt32(HF_BrandID.Value);

                    // Edit mode deletes all existing language rows and adds one fresh row per tab.
                    // The removal is committed by the SaveChanges call after the brand fields are
                    // set.
                    ctx.BrandLanguages.RemoveRange(ctx.BrandLanguages.Where(x => x.BrandID == Brand_ID).ToList());
                    _Brand = ctx.Brands.Where(x => x.Id == Brand_ID).FirstOrDefault();
                    _BrandLanguage = ctx.BrandLanguages.Where(x => x.BrandID == Brand_ID).FirstOrDefault();
                    _Brand.Active = CH_Active.Checked;
                    _Brand.ShowOnHome = CH_ShowOnHome.Checked;
                    // Convert.ToInt32 throws a FormatException on non-numeric text, so an invalid
                    // display order stops the save before any row is written.
                    _Brand.DisplayOrder = Convert.ToInt32(TxtDisplayOrder.Text);
                    ctx.SaveChanges();

                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        BrandLanguage _newBrandLanguage = new BrandLanguage();
                        HiddenField LanguageId = item.FindControl("HF_LanguageID") as HiddenField;
                        TextBox BrandName = item.FindControl("TxtBrandName") as TextBox;
                        TextBox BrandEmail = item.FindControl("TxtBrandEmail") as TextBox;
                        TextBox BrandDesc = item.FindControl("TxtBrandDesc") as TextBox;
                        _newBrandLanguage.BrandID = _Brand.Id;
                        _newBrandLanguage.LanguageID = Convert.ToInt32(LanguageId.Value);
                        _newBrandLanguage.BrandName = BrandName.Text;
                        _newBrandLanguage.BrandDescription = BrandDesc.Text;
                        _newBrandLanguage.Email = BrandEmail.Text;
                        ctx.BrandLanguages.Add(_newBrandLanguage);
                        // Each language row is committed on its own, so a failure partway through
                        // leaves the earlier rows saved.
                        ctx.SaveChanges();
                    }
                }
                else
                {
                    _Brand.Active = CH_Active.Checked;
                    _Brand.ShowOnHome = CH_ShowOnHome.Checked;
                    _Brand.DisplayOrder = Convert.ToInt32(TxtDisplayOrder.Text);
                    ctx.Brands.Add(_Brand);
                    // The new brand's Id is only known after SaveChanges inserts it. It is copied
                    // into HF_BrandID so the language rows and SaveImage use the new brand.
                    ctx.SaveChanges();
                    HF_BrandID.Value = Convert.ToString(_Brand.Id);
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        BrandLanguage _newBrandLanguage = new BrandLanguage();
                        HiddenField LanguageId = item.FindControl("HF_LanguageID") as HiddenField;
                        TextBox BrandName = item.FindControl("TxtBrandName") as TextBox;
                        TextBox BrandEmail = item.FindControl("TxtBrandEmail") as TextBox;
                        TextBox BrandDesc = item.FindControl("TxtBrandDesc") as TextBox;
                        _newBrandLanguage.BrandID = _Brand.Id;
                        _newBrandLanguage.LanguageID = Convert.ToInt32(LanguageId.Value);
                        _newBrandLanguage.BrandName = BrandName.Text;
                        _newBrandLanguage.BrandDescription = BrandDesc.Text;
                        _newBrandLanguage.Email = BrandEmail.Text;
                        ctx.BrandLanguages.Add(_newBrandLanguage);
                        ctx.SaveChanges();
                    }
                }
                // The folder is the upload path setting followed directly by the brand id, giving
                // one folder per brand.
                SaveImage(500, GeneralUtilities.AppSettings("BrandsImagesUploadPath") + HF_BrandID.Value,
                        250, GeneralUtilities.AppSettings("BrandsImagesUploadPath") + HF_BrandID.Value + "/Thumbnail");
                // Returns to the brand list after saving. Response.Redirect ends the current
                // response by default, so nothing after it runs.
                Response.Redirect("/Admins/Modules/BrandsProduct/BrandList");
            }
        }

        /// <summary>
        /// Deletes in a fixed order: each product's language row, then its picture row, then the
        /// product, and finally the brand's language row and the brand. Each removal is committed
        /// as soon as it is made.
        /// </summary>
        protected void Btn_Delete_Click1(object sender, EventArgs e)
        {
            using (var ctx = new BGEntities())
            {
                Brand _Brand = new Brand();
                BrandLanguage _BrandLanguage = new BrandLanguage();
                Product Product = new Product();
                ProductLanguage ProductLanguage = new ProductLanguage();
                ProductPicture product_Image = new ProductPicture();
                int Brand_ID = Convert.ToInt32(HF_BrandID.Value);
                // The product ids are loaded into a list first, so the queries inside the loop do
                // not run while a reader is still open on Products.
                var _ProductIdForBrand = ctx.Products.Where(c => c.BrandID == Brand_ID).Select(c => c.Id).ToList();
                foreach (var productId in _ProductIdForBrand)
                {
                    ProductLanguage = ctx.ProductLanguages.Where(x => x.ProductID == productId).FirstOrDefault();
                    ctx.ProductLanguages.Remove(ProductLanguage);
                    ctx.SaveChanges();
                    product_Image = ctx.ProductPictures.Where(x => x.ProductID == productId).FirstOrDefault();
                    ctx.ProductPictures.Remove(product_Image);
                    ctx.SaveChanges();
                    Product = ctx.Products.Where(x => x.Id == productId).FirstOrDefault();
                    ctx.Products.Remove(Product);
                    ctx.SaveChanges();
                }

                // FirstOrDefault picks a single language row for the brand, and that row is
                // removed before the brand itself.
                _BrandLanguage = ctx.BrandLanguages.Where(x => x.BrandID == Brand_ID).FirstOrDefault();
                ctx.BrandLanguages.Remove(_BrandLanguage);
                ctx.SaveChanges();
                _Brand = ctx.Brands.Where(x => x.Id == Brand_ID).FirstOrDefault();
                ctx.Brands.Remove(_Brand);
                ctx.SaveChanges();
                Response.Redirect("/Admins/Modules/BrandsProduct/BrandList");
            }
        }
    }
}
