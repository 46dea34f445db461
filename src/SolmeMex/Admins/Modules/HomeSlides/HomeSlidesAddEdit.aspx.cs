/*
 * Edits or creates one home-page slide record, choosing the slider slot from the SliderNo query
 * value and choosing edit or add mode from the ID query value. On first load Page_Load reads an
 * existing slide into the text boxes and hidden fields, including the stored photo name in
 * Hf_Image. On save, SaveImage first writes any uploaded image under a new GUID-based name and
 * puts that name into Hf_Image. BtnSaveInfo_Click then copies the form fields, with Hf_Image, into
 * the entity, saves it and returns to the list page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;
using System.Data.Entity;


namespace SolmeMex.Admins.Modules.HomeSlides
{
public class HomeSlidesAddEdit : System.Web.UI.Page
{
    protected Label LblTitle;
    protected Label lbl_Pathtitle;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox TxtSlideName;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox TxtSlideURL;
    protected TextBox TxtSlideBrief;
    protected TextBox TxtSlideBtn;
    protected TextBox TxtDescription;
    protected RequiredFieldValidator RequiredFieldValidator_Image;
    protected FileUpload FileUpload1;
    protected System.Web.UI.WebControls.Image MainImg;
    protected LinkButton BtnImgDel;
    protected Button BtnCancel;
    protected Button BtnSaveInfo;
    protected HiddenField Hf_UID;
    protected HiddenField Hf_LangID;
    protected HiddenField Hf_Image;

    protected String SliderImagePath = "/Files/HomeSlides/";
    public int dbContextTimeout = 1200;
    /// <summary>
    /// Height and width pairs for slider slots 1 to 4, picked by the SliderNo query value; for
    /// example, slot 3 gives 700 wide by 367 high.
    /// </summary>
    private int H1 = 682;
    private int W1 = 1920;
    private int H2 = 253;
    private int W2 = 310;
    private int H3 = 367;
    private int W3 = 700;
    private int H4 = 393;
    private int W4 = 770;
    /// <summary>
    /// These are static, so one value is shared by every request in the application, and it holds
    /// whatever slot Page_Load handled last.
    /// </summary>
    public static string H = "";
    public static string W = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            using (BGEntities DbContext = new BGEntities())
            {
                DbContext.Database.CommandTimeout = dbContextTimeout;
               
                // Any SliderNo other than 1 to 4, including a missing one, sends the user back to
                // the list. Response.Redirect ends the response here, so the rest of the load does
                // not run.
                switch (Request.QueryString["SliderNo"])
                {
                    case "1":
                        
                        H = (H1).ToString();
                        W = (W1).ToString();
                        break;
                    case "2":
                        H = (H2).ToString();
                        W = (W2).ToString();
                        break;
                    case "3":
                        H = (H3).ToString();
                        W = (W3).ToString();
                        break;
                    case "4":
                        H = (H4).ToString();
                        W = (W4).ToString();
                        break;
                    default:
                        Response.Redirect("HomeSlidesList.aspx");
                        break;
                }


                // The language is only used for new slides; the edit path in BtnSaveInfo_Click
                // leaves LangID as it was.
                if (Request.QueryString["LangID"] != null)
                {
                    Hf_LangID.Value = Request.QueryString["LangID"];
                }

                // An ID switches the page into edit mode. A non-numeric ID throws in
                // Convert.ToInt32, and an ID with no matching row leaves sl null, so the reads
                // that follow throw.
                if (Request.QueryString["ID"] != null)
                {
                    Hf_UID.Value = Request.QueryString["ID"];
                    int UID = Convert.ToInt32(Hf_UID.Value);

                    HomeSlide sl = DbContext.HomeSlides.Where(x => x.SlideUID == UID).FirstOrDefault();

                    string[] VName = sl.SlideURL.Split('/');
                    TxtSlideName.Text = sl.SlideTitle;
                    TxtSlideURL.Text = sl.SlideURL;
                    TxtDescription.Text = sl.SlideDescription;
                    TxtSlideBrief.Text = sl.SlideSubTitle;
                    TxtSlideBtn.Text = sl.SlideButtonTitle;
                    Hf_Image.Value = sl.SlidePhotoName;

                    LblTitle.Text = "(" + sl.SlideTitle + ")";
                    // The image is not required on edit because Hf_Image already carries the
                    // stored photo name, which is written back unchanged when no new file is
                    // uploaded.
                    RequiredFieldValidator_Image.Visible = false;
                    if (Hf_Image.Value != "")
                    {
                        // Built from the same HomeSliderMain folder that SaveImage writes to, so a
                        // stored name of the form Slide_ plus a GUID resolves to that saved file.
                        MainImg.ImageUrl = Common.GeneralUtilities.AppSettings("HomeSliderMain") + "/" + Hf_Image.Value;
                        MainImg.Visible = true;

                    }
                    else
                    {
                        // With no stored photo there is nothing to remove, so the delete link is
                        // hidden.
                        BtnImgDel.Visible = false;
                    }


                    lbl_Pathtitle.Text = "Edit Home Slides " + LblTitle.Text;

                }
                else
                {
                    lbl_Pathtitle.Text = "Add Home Slides";
                    MainImg.Visible = false;
                    RequiredFieldValidator_Image.Visible = true;

                }

                DbContext.Dispose();
            }

        }
    }
    protected void BtnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("/Admins/Modules/HomeSlides/HomeSlidesList.aspx");
    }

    protected void BtnSaveInfo_Click(object sender, EventArgs e)
    {
        using (BGEntities DbContext = new BGEntities())
        {
            DbContext.Database.CommandTimeout = dbContextTimeout;
            if (FileUpload1.PostedFile.FileName != "" && Common.GeneralUtilities.IsImageFile(FileUpload1.FileName))
            {

                FileUpload1.PostedFile.SaveAs(Server.MapPath(SliderImagePath + System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName)));
                string imgpath = Server.MapPath(SliderImagePath + System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName));
                if (System.IO.File.Exists(imgpath))
                {
                    System.IO.File.Delete(imgpath);

                }


            }


            // Width for the slot, falling back to 100 when SliderNo is not 1 to 4; the height and
            // thumbnail sizes are passed as fixed numbers.
            int w = 100;

            switch (Request.QueryString["SliderNo"])
            {
                case "1":
                    w =  W1;
                    break;
                case "2":
                    w =  W2;
                    break;
                case "3":
                    w =  W3;
                    break;
                case "4":
                    w =  W4;
                    break;
            }
            // Must run before the entity is filled, because it replaces Hf_Image with the new file
            // name when a valid image was uploaded.
            SaveImage(w,  634, Common.GeneralUtilities.AppSettings("HomeSliderMain"),1226,700,Common.GeneralUtilities.AppSettings("HomeSliderThumbs"));
            HomeSlide sl = new HomeSlide();
            // Hf_UID is only filled in edit mode on first load and survives the postback, so it
            // decides between update and insert.
            if (Hf_UID.Value != "")
            {
                int uid = Convert.ToInt32(Hf_UID.Value);
                sl = DbContext.HomeSlides.Where(x => x.SlideUID == uid).FirstOrDefault();
                sl.SlideTitle = TxtSlideName.Text;
                sl.SlideURL = TxtSlideURL.Text;
                sl.SlideDescription = TxtDescription.Text;
                sl.SlidePhotoName = Hf_Image.Value;
                // If SliderNo is missing, Convert.ToInt32 of the null string gives 0 rather than
                // throwing.
                sl.SlideCategoryNo = Convert.ToInt32(Request.QueryString["SliderNo"]);

                sl.SlideSubTitle = TxtSlideBrief.Text;
                sl.SlideButtonTitle = TxtSlideBtn.Text;
                DbContext.SaveChanges();
            }
            else
            {

                sl.SlideTitle = TxtSlideName.Text;
                sl.SlideURL = TxtSlideURL.Text;
                sl.SlideDescription = TxtDescription.Text;
                sl.SlidePhotoName = Hf_Image.Value;
                // New slides start at order 1 until the order is saved from the list page.
                sl.SlideOrderBy = 1;
                sl.SlideCategoryNo = Convert.ToInt32(Request.QueryString["SliderNo"]);
                // Throws FormatException when the page was opened without a LangID, because
                // Hf_LangID then stays empty.
                sl.LangID = Convert.ToInt32(Hf_LangID.Value);
                sl.SlideSubTitle = TxtSlideBrief.Text;
                sl.SlideButtonTitle = TxtSlideBtn.Text;
                DbContext.HomeSlides.Add(sl);
                DbContext.SaveChanges();

            }
            Response.Redirect("/Admins/Modules/HomeSlides/HomeSlidesList.aspx");
        }
    }
    /// <summary>
    /// Saves the uploaded file as a JPEG named Slide_ plus a new GUID plus the upload's own
    /// extension, creating the target folder if needed. It then records that name in Hf_Image and
    /// in the preview image. It does nothing when there is no upload or when IsImageFile rejects
    /// the name.
    /// </summary>
    protected void SaveImage(int SetNewWidth_Main, int SetNewHeight_Main, string Path_Main, int SetNewWidth_thumbs = 0, int SetNewHeight_thumbs = 0, string Path_thumbs = "")
    {
        if (FileUpload1.HasFile && Common.GeneralUtilities.IsImageFile(FileUpload1.FileName))
        {
            // The extension is taken from the last dot, so a file name with no dot would make
            // Substring(-1) throw.
            string imgrandname = System.Guid.NewGuid().ToString() + FileUpload1.FileName.Substring(FileUpload1.FileName.LastIndexOf("."));


            if (!System.IO.Directory.Exists(MapPath(Path_Main)))
            {
                System.IO.Directory.CreateDirectory(MapPath(Path_Main));
            }
            string ImageOutSideSave = Server.MapPath(Path_Main + "/");


            System.Drawing.Bitmap img = new System.Drawing.Bitmap(FileUpload1.FileContent);
            int W = img.Width;
            int H = img.Height;

            // Width is kept and height is recomputed from the aspect ratio, so the output keeps
            // the upload's own size. For example, a 1600 by 900 image gives a ratio of 1.777...,
            // and 1600 / 1.777... rounds back to 900.
            double ratio = (double)W / (double)H;

            int SetNewWidth = W;
            int SetNewHeigh = Convert.ToInt32(SetNewWidth / ratio);

            // This only sets 300 dpi metadata; the pixel size comes from the new Bitmap below.
            img.SetResolution(300, 300);
            System.Drawing.Bitmap final_img = new System.Drawing.Bitmap(img, SetNewWidth, SetNewHeigh);
            System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(final_img);
            graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphic.DrawImage(img, 0, 0, SetNewWidth, SetNewHeigh);


            // The file is always encoded as JPEG, even when the name keeps another extension such
            // as .png.
            final_img.Save(ImageOutSideSave + "Slide_" + imgrandname, System.Drawing.Imaging.ImageFormat.Jpeg);

            Hf_Image.Value = "Slide_" + imgrandname;
            MainImg.Visible = true;
            MainImg.ImageUrl = Path_Main + "/Slide_" + imgrandname;
        }



    }
}
}
