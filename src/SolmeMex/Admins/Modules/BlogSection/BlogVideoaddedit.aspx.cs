/*
 * Adds or edits a video for one blog: title, brief, embed text, visibility and home-page flags.
 * The BlogID query value is required, and the presence of ID selects edit mode. Page_Load fills
 * the form from the stored video on the first request. BtnSave_Click either inserts a new row or
 * updates the existing one, copying the blog's CategoryID onto the video, then returns to
 * BlogVideoList for the same blog.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;


using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;

namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogVideoaddedit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Response.Redirect ends the request here, so the form never loads without a
                // BlogID.
                if (string.IsNullOrEmpty(Request.QueryString["BlogID"]))
                    Response.Redirect("BlogList.aspx");
                using (BGEntities dc = new BGEntities())
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["ID"]))
                    {
                        BlogVideo VideoToEdit = new BlogVideo();
                        int VID = Convert.ToInt32(Request.QueryString["ID"]);
                        int Blog_Id = Convert.ToInt32(Request.QueryString["BlogID"]);
                        var cat_id = dc.Blogs.Where(c => c.BlogUID == Blog_Id).Select(c => c.CategoryID).FirstOrDefault();
                        VideoToEdit = dc.BlogVideos.Where(x => x.VideoUID == VID).FirstOrDefault();
                        txtTitle.Text = VideoToEdit.Title;
                        txtBrief.Text = VideoToEdit.Brief;
                        txtvideoURL.Text = VideoToEdit.Embed;
                        // The flags are written as True or False, which must match the values of
                        // the drop-down items.
                        DdlIsActive.SelectedValue = VideoToEdit.IsVisible.ToString();
                        DdlShowInHome.SelectedValue = VideoToEdit.ShowInHome.ToString();
                    }
                }
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            using (BGEntities dc = new BGEntities())
            {
                if (string.IsNullOrEmpty(Request.QueryString["ID"]))
                {
                    // New videos get LangID 1 and the current time as update_date; the category
                    // comes from the owning blog, or is 0 if none matches.
                    BlogVideo VideoToSave = new BlogVideo();
                    int BlogID = Convert.ToInt32(Request.QueryString["BlogID"]);
                    int cat_id = dc.Blogs.Where(x => x.BlogUID == BlogID).Select(x => x.CategoryID).FirstOrDefault();
                    VideoToSave.BlogID = BlogID;
                    VideoToSave.Title = txtTitle.Text;
                    VideoToSave.Brief = txtBrief.Text;
                    VideoToSave.CategoryID = cat_id;
                    VideoToSave.Embed = txtvideoURL.Text;
                    VideoToSave.IsVisible = Convert.ToBoolean(DdlIsActive.SelectedValue);
                    VideoToSave.ShowInHome = Convert.ToBoolean(DdlShowInHome.SelectedValue);;
                    VideoToSave.LangID = 1;
                    VideoToSave.update_date = DateTime.Now;

                    dc.BlogVideos.Add(VideoToSave);
                    if (dc.SaveChanges() != -1)
                    {
                        // The redirect passes the raw BlogID query text so the list reopens on the
                        // same blog.
                        Response.Redirect("BlogVideoList?BlogID=" + Request.QueryString["BlogID"]);
                    }
                }
                else
                {
                    // The video for ID must exist; its fields and category are overwritten from
                    // the form and current BlogID, while update_date is left unchanged.
                    BlogVideo VideoToEdit = new BlogVideo();
                    int BlogID = Convert.ToInt32(Request.QueryString["BlogID"]);
                    int VID = Convert.ToInt32(Request.QueryString["ID"]);
                    VideoToEdit = dc.BlogVideos.Where(x => x.VideoUID == VID).FirstOrDefault();
                    int c_id = dc.Blogs.Where(x => x.BlogUID == BlogID).Select(x => x.CategoryID).FirstOrDefault();
                    VideoToEdit.BlogID = BlogID;
                    VideoToEdit.Title = txtTitle.Text;
                    VideoToEdit.Brief = txtBrief.Text;
                    VideoToEdit.Embed = txtvideoURL.Text;
                    VideoToEdit.CategoryID = c_id;
                    VideoToEdit.IsVisible = Convert.ToBoolean(DdlIsActive.SelectedValue);
                    VideoToEdit.ShowInHome = Convert.ToBoolean(DdlShowInHome.SelectedValue);;
                    VideoToEdit.BlogID = Convert.ToInt32(Request.QueryString["BlogID"]);
                    VideoToEdit.LangID = 1;
                    if (dc.SaveChanges() != -1)
                    {
                        Response.Redirect("BlogVideoList?BlogID=" + Request.QueryString["BlogID"]);
                    }
                }
            }
        }
    }
}
