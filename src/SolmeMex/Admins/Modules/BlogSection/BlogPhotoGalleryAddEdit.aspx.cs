/*
 * Adds or edits one blog photo: its name, description, publish flag and an optional uploaded
 * image. The query string picks the mode: PhotoID alone means edit an existing row, and BlogID
 * alone means add a photo to that blog. Page_Load makes sure the image folder exists and, in edit
 * mode, fills the form. BtnSaveInfo_Click writes the form back and redirects to the gallery for
 * the photo's blog. Uploaded files are stored as Photo_ plus the PhotoID plus the original
 * extension, and are accepted only when IsImageFileName maps that extension to an image MIME type.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;



using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;
using System.Configuration;
using System.IO;
using Common;
namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogPhotoGalleryAddEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // The folder is created here so that later SaveAs calls into it do not fail on a
                // missing directory.
                if (!Directory.Exists(Server.MapPath(GeneralUtilities.AppSettings("MediaPhotoGalleryImages"))))
                {
                    Directory.CreateDirectory(Server.MapPath(GeneralUtilities.AppSettings("MediaPhotoGalleryImages")));
                }
                using (BGEntities dc = new BGEntities())
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["PhotoID"]))
                    {
                        Title = "Update Photo";
                        int PhotoID = Convert.ToInt32(Request.QueryString["PhotoID"]);
                        BlogPhoto PhotoToEdit = dc.BlogPhotos.Where(x => x.PhotoID == PhotoID).FirstOrDefault();
                        TxtPhotoName.Text = PhotoToEdit.Name;
                        TxtDescription.Text = PhotoToEdit.Description;
                        // SelectedValue is set to True or False, so the publish list needs items
                        // with exactly those values.
                        DdlPublish.SelectedValue = Convert.ToBoolean(PhotoToEdit.isPublish).ToString();
                        if (!string.IsNullOrEmpty(PhotoToEdit.Image))
                            MainImg.ImageUrl = ConfigurationManager.AppSettings["MediaPhotoGalleryImages"] + PhotoToEdit.Image;
                        else
                            MainImg.ImageUrl = "/images/no-image.jpg";
                    }
                }
            }
        }

        protected void BtnSaveInfo_Click(object sender, EventArgs e)
        {
            // With both PhotoID and BlogID, or with neither, no branch runs: the click saves
            // nothing and stays on the page.
            if (!string.IsNullOrEmpty(Request.QueryString["PhotoID"]) && string.IsNullOrEmpty(Request.QueryString["BlogID"]))
            {
                using (BGEntities dc = new BGEntities())
                {
                    int PhotoID = Convert.ToInt32(Request.QueryString["PhotoID"]);
                    BlogPhoto PhotoToEdit = dc.BlogPhotos.Where(x => x.PhotoID == PhotoID).FirstOrDefault();
                    PhotoToEdit.Name = TxtPhotoName.Text;
                    PhotoToEdit.Description = TxtDescription.Text;
                    PhotoToEdit.isPublish = Convert.ToBoolean(DdlPublish.SelectedValue);
                    if (FileUploadImg.FileName != "")
                    {
                        string postedName = FileUploadImg.PostedFile.FileName;
                        // For PhotoID 42 and an upload named beach.png this gives Photo_42.png; a
                        // rejected extension keeps the old image, while the other fields are still
                        // saved.
                        string imageName = "Photo_" + PhotoToEdit.PhotoID.ToString() + Path.GetExtension(postedName);
                        if (IsImageFileName(imageName))
                        {
                            PhotoToEdit.Image = imageName;
                            FileUploadImg.PostedFile.SaveAs(Server.MapPath(GeneralUtilities.AppSettings("MediaPhotoGalleryImages") + PhotoToEdit.Image));
                        }
                    }
                    dc.SaveChanges();
                    Response.Redirect("/Admins/Modules/BlogSection/BlogPhotoGallery?BlogID=" + PhotoToEdit.BlogID.ToString());
                }
            }
            if (string.IsNullOrEmpty(Request.QueryString["PhotoID"]) && !string.IsNullOrEmpty(Request.QueryString["BlogID"]))
            {
                using (BGEntities dc = new BGEntities())
                {
                    BlogPhoto PhotoToAdd = new BlogPhoto();
                    int BlogID = Convert.ToInt32(Request.QueryString["BlogID"]);
                    int cat_id = dc.Blogs.Where(x => x.BlogUID == BlogID).Select(x => x.CategoryID).FirstOrDefault();
                    PhotoToAdd.Name = TxtPhotoName.Text;
                    PhotoToAdd.BlogID = BlogID;
                    PhotoToAdd.CategoryID = cat_id;
                    PhotoToAdd.Description = TxtDescription.Text;
                    PhotoToAdd.isPublish = Convert.ToBoolean(DdlPublish.SelectedValue);
                    dc.BlogPhotos.Add(PhotoToAdd);
                    // The row is saved before the file so that its PhotoID, read afterwards, can
                    // become part of the image name.
                    if (dc.SaveChanges() != -1)
                    {
                        if (FileUploadImg.FileName != "")
                        {
                            string postedName = FileUploadImg.PostedFile.FileName;
                            string imageName = "Photo_" + PhotoToAdd.PhotoID.ToString() + Path.GetExtension(postedName);
                            if (IsImageFileName(imageName))
                            {
                                PhotoToAdd.Image = imageName;
                                FileUploadImg.PostedFile.SaveAs(Server.MapPath(GeneralUtilities.AppSettings("MediaPhotoGalleryImages") + PhotoToAdd.Image));
                                dc.SaveChanges();
                            }
                        }
                        Response.Redirect("/Admins/Modules/BlogSection/BlogPhotoGallery?BlogID=" + BlogID.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Decides by extension only, through MimeMapping: Photo_42.jpg maps to image/jpeg and
        /// passes, while an unknown or missing extension maps to application/octet-stream and
        /// fails.
        /// </summary>
        private static bool IsImageFileName(string fileName)
        {
            return MimeMapping.GetMimeMapping(fileName).StartsWith("image/", StringComparison.OrdinalIgnoreCase);
        }
    }
}
