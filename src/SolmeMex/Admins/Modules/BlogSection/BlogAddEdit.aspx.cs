 /*
  * Admin page code-behind that creates or updates one blog post. The BlogUID query-string value
  * chooses the mode in both handlers. When it is present, Page_Load fills the form from the stored
  * row on first load, and BtnSaveInfo_Click writes the form back to that row. When it is absent,
  * the form starts blank and the click inserts a new row. Uploaded main and thumbnail images go
  * into the folder named by the BlogsThumbnailImages app setting, with file names built from the
  * post's BlogUID, so on insert the row is saved first to get that ID and then saved again with
  * the names.
  */
 using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Security;

namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogAddEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request keeps postbacks from rebinding the category list
            // and overwriting what the user typed or selected before the click handler reads it.
            if (!Page.IsPostBack)
            {
                using (var _dbContext = new BGEntities())
                {
                    List<BlogCategory>  listBlogCategory = _dbContext.BlogCategories.ToList();
                    this.DdlCategoryType.DataSource = listBlogCategory;
                    this.DdlCategoryType.DataTextField = "CategoryName";
                    this.DdlCategoryType.DataValueField = "ID";
                    this.DdlCategoryType.DataBind();
                    // The placeholder sits at index 0 with value "0". If it is still selected when
                    // the save handler runs, Convert.ToInt32 turns it into CategoryID 0.
                    DdlCategoryType.Items.Insert(0, new ListItem("<-- Select Category Type -->", "0"));

                    if (!string.IsNullOrEmpty(Request.QueryString["BlogUID"]))
                    {
                       
                        Title = "Update Blog";
                        // Convert.ToInt32 throws a FormatException on a non-numeric BlogUID, so
                        // only numeric IDs reach the lookup.
                        int BlogUID = Convert.ToInt32(Request.QueryString["BlogUID"]);
                        Blog _blog = _dbContext.Blogs.Where(x => x.BlogUID == BlogUID).FirstOrDefault();
                        if (_blog == null)
                        {
                            // Response.Redirect with one argument ends the response, so the field
                            // copying below only runs for a blog that exists.
                            Response.Redirect("BlogList.aspx");
                        }
                        this.TxtBlogName.Text = _blog.name;
                        this.TxtBlogBrief.Text = _blog.Brief;
                        this.TxtDescription.Text = _blog.Details;
                        // bool.ToString gives "True" or "False", so the publish and home-page
                        // lists need items with exactly those values; the save handler parses them
                        // back with Convert.ToBoolean.
                        this.DdlPublish.SelectedValue = _blog.isPublished.ToString();
                        this.DdlShowInHomePage.SelectedValue = _blog.ShowInHomePage.ToString();
                        if (!string.IsNullOrEmpty(_blog.image))
                        {
                            // The stored value is only a file name, e.g. "Blogs_42.png", appended
                            // to the BlogsThumbnailImages path prefix; both images live in that
                            // same folder.
                            this.MainImg.ImageUrl = System.Configuration.ConfigurationManager.AppSettings["BlogsThumbnailImages"] + _blog.image;
                        }
                        else
                        {
                            this.MainImg.ImageUrl = "/images/no-image.jpg";
                        }

                        if (!string.IsNullOrEmpty(_blog.imageThumb))
                        {
                            this.MainImgThumb.ImageUrl = System.Configuration.ConfigurationManager.AppSettings["BlogsThumbnailImages"] + _blog.imageThumb;
                        }
                        else
                        {
                            this.MainImgThumb.ImageUrl = "/images/no-image.jpg";
                        }
                        // The stored category ID is selected in the list bound above, so it must
                        // match one of the bound ID values.
                        this.DdlCategoryType.SelectedValue = _blog.CategoryID.ToString();

                    } // end if
                } // end using
            } // end if
        }

        /// <summary>
        /// Chooses update or insert by the same BlogUID query-string test as Page_Load. Both paths
        /// copy the same form fields, then redirect to BlogList.aspx on a save result other than
        /// -1, or call the client MessageShow function with an error text otherwise.
        /// </summary>
        protected void BtnSaveInfo_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["BlogUID"]))
            {
                using (var _dbContext = new BGEntities())
                {
                    int BlogUID = Convert.ToInt32(Request.QueryString["BlogUID"]);
                    Blog _blog = _dbContext.Blogs.Where(x => x.BlogUID == BlogUID).FirstOrDefault();
                    if (_blog == null)
                    {
                        Response.Redirect("BlogList.aspx");
                    }
                    _blog.name = TxtBlogName.Text;
                    _blog.Brief = TxtBlogBrief.Text;
                    _blog.Details=TxtDescription.Text;
                    // LangID and CurrencyID are written as 1 on every save, replacing any stored
                    // value.
                    _blog.LangID = 1;
                    // An existing view count is kept; only a missing one is set to 0.
                    if (_blog.NoViews == null)
                    {
                        _blog.NoViews = 0;
                    }
                    _blog.isPublished = Convert.ToBoolean(DdlPublish.SelectedValue);
                    _blog.ShowInHomePage = Convert.ToBoolean(DdlShowInHomePage.SelectedValue);
                    _blog.CurrencyID = 1;
                    _blog.CategoryID = Convert.ToInt32(DdlCategoryType.SelectedValue);
                    // Each save records the Id from BaseGlobal.UserProfile's user entity, so the
                    // latest editor replaces the earlier value.
                    _blog.UserID = BaseGlobal.UserProfile.UserEntity.Id;
                    if (Common.GeneralUtilities.IsImageFile(FileUploadImg.FileName))
                    {
                        _blog.image = FileUploadImg.PostedFile.FileName;
                        // The name keeps only the upload's extension, taken from the last dot: for
                        // BlogUID 42 and an upload "summer.photo.JPG" the result is
                        // "Blogs_42.JPG".
                        _blog.image = "Blogs_" + _blog.BlogUID.ToString() + _blog.image.Substring(_blog.image.LastIndexOf("."));
                        // The name depends only on the ID and extension, so an earlier file with
                        // the same name is removed first and the new upload takes its place.
                        if (System.IO.File.Exists(Server.MapPath(Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + _blog.image)))
                        {
                            System.IO.File.Delete(Server.MapPath(Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + _blog.image));
                        }
                        FileUploadImg.PostedFile.SaveAs(Server.MapPath(Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + _blog.image));
                    } // end if

                    // The thumbnail follows the same naming and replacement steps with the
                    // "BlogsThumb_" prefix, in the same folder.
                    if (Common.GeneralUtilities.IsImageFile(FileUploadImgThumb.FileName))
                    {
                        _blog.imageThumb = FileUploadImgThumb.PostedFile.FileName;
                        _blog.imageThumb = "BlogsThumb_" + _blog.BlogUID.ToString() + _blog.imageThumb.Substring(_blog.imageThumb.LastIndexOf("."));
                        if (System.IO.File.Exists(Server.MapPath(Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + _blog.imageThumb)))
                        {
                            System.IO.File.Delete(Server.MapPath(Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + _blog.imageThumb));
                        }
                        FileUploadImgThumb.PostedFile.SaveAs(Server.MapPath(Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + _blog.imageThumb));
                    } // end if

                    // Only the update path sets ModifiedDate; the insert path sets AddDate
                    // instead.
                    _blog.ModifiedDate = DateTime.Now;
                    if (_dbContext.SaveChanges() != -1)
                    {
                        Response.Redirect("BlogList.aspx");
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "MessageShow('Error when save, please try again');", true);
                    }
                } // end using
            }
            else
            {
                using (var _dbContext = new BGEntities())
                {
                    Blog _blog = new Blog();
                    _blog.name = TxtBlogName.Text;
                    _blog.Brief = TxtBlogBrief.Text;
                    _blog.Details = TxtDescription.Text;
                    _blog.LangID = 1;
                    if (_blog.NoViews == null)
                    {
                        _blog.NoViews = 0;
                    }
                    _blog.isPublished = Convert.ToBoolean(DdlPublish.SelectedValue);
                    _blog.ShowInHomePage = Convert.ToBoolean(DdlShowInHomePage.SelectedValue);
                    _blog.CurrencyID = 1;
                    _blog.CategoryID = Convert.ToInt32(DdlCategoryType.SelectedValue);
                    _blog.UserID = BaseGlobal.UserProfile.UserEntity.Id;
                    _blog.AddDate = DateTime.Now;
                    _dbContext.Blogs.Add(_blog);
                    // Saving first lets the image names below be built from the BlogUID the row
                    // was stored with.
                    if (_dbContext.SaveChanges() != -1)
                    {
                        if (Common.GeneralUtilities.IsImageFile(FileUploadImg.FileName))
                        {
                            _blog.image = FileUploadImg.PostedFile.FileName;
                            // For example, a new post stored as BlogUID 7 with an upload
                            // "cover.png" gets the file Blogs_7.png.
                            _blog.image = "Blogs_" + _blog.BlogUID.ToString() + _blog.image.Substring(_blog.image.LastIndexOf("."));
                            FileUploadImg.PostedFile.SaveAs(Server.MapPath(Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + _blog.image));
                        } // end if

                        if (Common.GeneralUtilities.IsImageFile(FileUploadImgThumb.FileName))
                        {
                            _blog.imageThumb = FileUploadImgThumb.PostedFile.FileName;
                            _blog.imageThumb = "BlogsThumb_" + _blog.BlogUID.ToString() + _blog.imageThumb.Substring(_blog.imageThumb.LastIndexOf("."));
                            FileUploadImgThumb.PostedFile.SaveAs(Server.MapPath(Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + _blog.imageThumb));
                        } // end if

                        // The second save writes the image names set above onto the already
                        // inserted row; when no image was uploaded it has nothing to change.
                        _dbContext.SaveChanges();
                        Response.Redirect("BlogList.aspx");
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "MessageShow('Error when save, please try again');", true);
                    }
                }
            }
        }
    }
}
