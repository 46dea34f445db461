 /*
  * Admin page code-behind that creates or updates one blog category, chosen by whether the
  * CategoryUID query-string value is present. On the first load it makes sure the CategoriesImages
  * folder exists. In edit mode it also fills the form from the stored row. The save handler writes
  * the form back or inserts a new row, stores an uploaded image in that folder under a name built
  * from the category ID, and returns to BlogCategoriesList.aspx.
  */
 using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Security;

namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogCategoriesAddEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request so a postback does not overwrite the values the user
            // edited.
            if (!Page.IsPostBack)
            {
                //////<summary>
                ////// Check if categories folders isn't exist then create it
                //////</summary>
                if (!System.IO.Directory.Exists(Server.MapPath(Common.GeneralUtilities.AppSettings("CategoriesImages"))))
                {
                    System.IO.Directory.CreateDirectory(Server.MapPath(Common.GeneralUtilities.AppSettings("CategoriesImages")));
                }

                using (var _dbContext = new BGEntities())
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["CategoryUID"]))
                    {
                        Title = "Update Category";
                        // A non-numeric CategoryUID makes Convert.ToInt32 throw. A numeric one
                        // without a matching row redirects back to the list, which ends the
                        // response before the fields below are read.
                        int CategoryUID = Convert.ToInt32(Request.QueryString["CategoryUID"]);
                        BlogCategory _blogcategory = _dbContext.BlogCategories.Where(x => x.ID == CategoryUID).FirstOrDefault();
                        if (_blogcategory == null)
                        {
                            Response.Redirect("BlogCategoriesList.aspx");
                        }
                        this.TxtCategoryName.Text = _blogcategory.CategoryName;
                        this.TxtDescription.Text = _blogcategory.CategoryDescription;
                        this.TxtHttpUrl.Text = _blogcategory.HttpUrl;
                        // Convert.ToBoolean turns a null flag into false. The resulting "True" or
                        // "False" text must match the list item values that the save handler
                        // parses back.
                        this.DdlShowInHomePage.SelectedValue = Convert.ToBoolean(_blogcategory.ShowInHomePage).ToString();
                        this.DdlPublish.SelectedValue = Convert.ToBoolean(_blogcategory.isPublish).ToString();
                        if (!string.IsNullOrEmpty(_blogcategory.ImagesFileName))
                        {
                            // The stored ImagesFileName is only a file name; the CategoriesImages
                            // setting supplies the path prefix for the URL.
                            this.MainImg.ImageUrl = System.Configuration.ConfigurationManager.AppSettings["CategoriesImages"] + _blogcategory.ImagesFileName;
                        }
                        else
                        {
                            this.MainImg.ImageUrl = "/images/no-image.jpg";
                        }
                    }// end outer if
                } // end using
            }  // end if
        }

        protected void BtnSaveInfo_Click(object sender, EventArgs e)
        {
            // Same mode test as Page_Load: with a CategoryUID the row is updated, and without one
            // a new row is inserted.
            if (!string.IsNullOrEmpty(Request.QueryString["CategoryUID"]))
            {
                using (var _dbContext = new BGEntities())
                {
                    int BlogCategoryUID = Convert.ToInt32(Request.QueryString["CategoryUID"]);
                    BlogCategory _blogcategory = _dbContext.BlogCategories.Where(x => x.ID == BlogCategoryUID).FirstOrDefault();
                    if (_blogcategory == null)
                    {
                        Response.Redirect("BlogCategoriesList.aspx");
                    }
                    _blogcategory.CategoryName = TxtCategoryName.Text;
                    _blogcategory.CategoryDescription = TxtDescription.Text;
                    _blogcategory.HttpUrl = TxtHttpUrl.Text;
                    _blogcategory.isPublish = Convert.ToBoolean(DdlPublish.SelectedValue);
                    _blogcategory.ShowInHomePage = Convert.ToBoolean(DdlShowInHomePage.SelectedValue);
                    if (Common.GeneralUtilities.IsImageFile(FileUploadImg.FileName))
                    {
                        _blogcategory.ImagesFileName = FileUploadImg.PostedFile.FileName;
                        // The name keeps the upload's extension from its last dot, so category 12
                        // with "banner.jpg" becomes "Category_12.jpg". An earlier file with that
                        // name is deleted before the new one is saved.
                        _blogcategory.ImagesFileName = "Category_" + _blogcategory.ID.ToString() + _blogcategory.ImagesFileName.Substring(_blogcategory.ImagesFileName.LastIndexOf("."));
                        if (System.IO.File.Exists(Server.MapPath(Common.GeneralUtilities.AppSettings("CategoriesImages") + _blogcategory.ImagesFileName)))
                        {
                            System.IO.File.Delete(Server.MapPath(Common.GeneralUtilities.AppSettings("CategoriesImages") + _blogcategory.ImagesFileName));
                        }
                        FileUploadImg.PostedFile.SaveAs(Server.MapPath(Common.GeneralUtilities.AppSettings("CategoriesImages") + _blogcategory.ImagesFileName));
                    }  // end inner if

                    _blogcategory.ModifiedDate = DateTime.Now;
                    // ModifiedBy and ModifiedDate are set on each update; AddedBy and AddDate are
                    // set only on insert.
                    _blogcategory.ModifiedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    _dbContext.SaveChanges();
                } // end using
                // In update mode the redirect happens after the using block disposes the context,
                // whatever SaveChanges returned.
                Response.Redirect("BlogCategoriesList.aspx");
            }  // end outer if
            else
            {
                using (var _dbContext = new BGEntities())
                {
                    BlogCategory _blogcategory = new BlogCategory();
                    _blogcategory.CategoryName = TxtCategoryName.Text;
                    _blogcategory.CategoryDescription = TxtDescription.Text;
                    _blogcategory.HttpUrl = TxtHttpUrl.Text;
                    _blogcategory.isPublish = Convert.ToBoolean(DdlPublish.SelectedValue);
                    _blogcategory.ShowInHomePage = Convert.ToBoolean(DdlShowInHomePage.SelectedValue);
                    _blogcategory.ModifiedDate = DateTime.Now;
                    _blogcategory.AddDate = DateTime.Now;
                    _blogcategory.AddedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    _dbContext.BlogCategories.Add(_blogcategory);
                    // The row is inserted before the image is handled so its ID can go into the
                    // file name. A second SaveChanges then stores that name, and only when an
                    // image was uploaded.
                    if (_dbContext.SaveChanges() != -1)
                    {
                        if (Common.GeneralUtilities.IsImageFile(FileUploadImg.FileName))
                        {
                            _blogcategory.ImagesFileName = FileUploadImg.PostedFile.FileName;
                            // Here the prefix is "Categories_": a new category stored with ID 5
                            // and an upload "icon.png" gets "Categories_5.png".
                            _blogcategory.ImagesFileName = "Categories_" + _blogcategory.ID.ToString() + _blogcategory.ImagesFileName.Substring(_blogcategory.ImagesFileName.LastIndexOf("."));
                            FileUploadImg.PostedFile.SaveAs(Server.MapPath(Common.GeneralUtilities.AppSettings("CategoriesImages") + _blogcategory.ImagesFileName));
                            _dbContext.SaveChanges();
                        } // end inner if
                        // The redirect is inside the success branch, so a -1 result leaves the
                        // form shown.
                        Response.Redirect("BlogCategoriesList.aspx");
                    }  // end inner if
                } // end using
            } // end outer if
        } // end Func
    } // end class
}  // end namespace
