/*
 * Renders one blog post page: on first load it fills the category list, the post chosen by the
 * BlogID route value, the recent posts list, and that post's photos and videos, each from its own
 * short-lived entity context. FillBlogDetails must run before BindPhoto and BindingVideoList,
 * because it stores the route's BlogID in the hidden field that those two read back. Search and
 * category clicks do not filter in place; they redirect, and the category click passes its choice
 * through session state. The public string helpers rewrite video link text into embed or id forms.
 */
using BelvaNor_Lib.EF;
using System;
using System.Linq;
using System.Data;
using Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NorsaLor.Language.En.BlogsSection
{
    public class BlogDetails : System.Web.UI.Page
    {
        protected Label LblHeaderLink;
        protected TextBox Txt_SearchBlog;
        protected LinkButton Btn_SearchBlog;
        protected Repeater Repeater_FillCategory;
        protected Repeater Repeater_RecentBlog;
        protected Repeater Repeater_FillBlogDetails;
        protected Label Lbldetails;
        protected Repeater RepeaterBlogPhotos;
        protected Repeater dltVideo;
        protected HiddenField HF_BlogID;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps postbacks from the search button or category
            // list from reloading every list before their handlers redirect.
            if (!IsPostBack)
            {
                FillBlogCategory();
                FillBlogDetails();
                FillRecentBlogInfo();
                // The Name route value only sets the header label; when it is absent the label
                // keeps whatever text it already has.
                if (this.Page.RouteData.Values["Name"] != null)
                {
                    LblHeaderLink.Text = this.Page.RouteData.Values["Name"].ToString();
                }
                if (this.Page.RouteData.Values["BlogID"].ToString() != null)
                {
                    BindPhoto();
                    BindingVideoList();
                }
            }
        }

        protected void FillRecentBlogInfo()
        {
            using (BGEntities entity = new BGEntities())
            {
                // Projects into anonymous objects that expose the thumbnail as image, so the
                // repeater's item bindings must use these property names.
                var data = (from x in entity.V_RecentBlog
                            select new { image = x.imageThumb, x.Brief, x.AddDate, x.BlogUID, x.name }).ToList();
                Repeater_RecentBlog.DataSource = data;
                Repeater_RecentBlog.DataBind();
            }
        }

        protected void FillBlogDetails()
        {
            using (BGEntities entity = new BGEntities())
            {
                HF_BlogID.Value = this.Page.RouteData.Values["BlogID"].ToString();
                if (this.Page.RouteData.Values["BlogID"].ToString() != null)
                {
                    HF_BlogID.Value = this.Page.RouteData.Values["BlogID"].ToString();
                    // A BlogID route value that is not numeric makes Convert.ToInt32 throw a
                    // FormatException.
                    int blog_id = Convert.ToInt32(this.Page.RouteData.Values["BlogID"].ToString());
                    var data = (from x in entity.Blogs where x.BlogUID == blog_id select new { x.image, x.Customer.FirstName, x.Customer.LastName, x.Brief, x.Details, x.AddDate, x.BlogUID, x.name }).ToList();
                    Repeater_FillBlogDetails.DataSource = data;
                    Repeater_FillBlogDetails.DataBind();

                    // When no post matches, data is empty and FirstOrDefault gives null, so the
                    // label shows no text.
                    Lbldetails.Text = data.Select(c => c.Details).FirstOrDefault();
                }
            }
        }

        protected void Btn_SearchBlog_Click(object sender, EventArgs e)
        {
            using (BGEntities entity = new BGEntities())
            {
                string search_key = Txt_SearchBlog.Text;
                // Only the first post whose name contains the typed text is used, and an empty
                // search box matches any post that has a name; with no match the click does
                // nothing.
                var blogData = entity.Blogs.Where(p => p.name.Contains(search_key)).FirstOrDefault();
                if (blogData == null) { return; }
                // For example, a post with id 7 redirects to /Language/En/BlogDetails/7/ followed
                // by the name that GetUniqueName produces.
                Response.Redirect("/Language/En/BlogDetails/" + blogData.BlogUID.ToString() + "/" + Common.GeneralUtilities.GetUniqueName(blogData.name));
            }
        }

        protected void FillBlogCategory()
        {
            using (BGEntities entity = new BGEntities())
            {
                var data = (from c in entity.BlogCategories select c).ToList();
                Repeater_FillCategory.DataSource = data;
                Repeater_FillCategory.DataBind();
            }
        }

        protected void Repeater_FillCategory_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Filter")
            {
                using (BGEntities entity = new BGEntities())
                {
                    int BlogCategory_id = Convert.ToInt32(e.CommandArgument);
                    // The chosen category id is kept in session under BlogCategoryId because the
                    // redirect URL carries no query for it.
                    Session["BlogCategoryId"] = BlogCategory_id;
                    Response.Redirect("/Language/En/BlogsSection/BlogList");
                }
            }
        }

        protected void BindingVideoList()
        {
            using (BGEntities entity = new BGEntities())
            {
                int BlogID = Convert.ToInt32(HF_BlogID.Value);
                // Lists only the visible videos with LangID 1 that belong to this post.
                var data = (from x in entity.BlogVideos
                            where x.LangID == 1 && x.BlogID == BlogID
                            && x.IsVisible == true
                            select x).ToList();
                dltVideo.DataSource = data;
                dltVideo.DataBind();
            }
        }
        public string getembed(string embed)
        {
            embed = embed.Replace("watch?v=", "embed/");
            embed = embed.Replace("https", "http");
            return embed;
        }

        public void BindPhoto()
        {
            using (BGEntities entity = new BGEntities())
            {
                // Reads the id back from the hidden field set by FillBlogDetails rather than from
                // the route.
                int blog_id = Convert.ToInt32(HF_BlogID.Value);
                var data = (from p in entity.BlogPhotos
                            where p.BlogID == blog_id
                            select p).ToList();
                RepeaterBlogPhotos.DataSource = data;
                RepeaterBlogPhotos.DataBind();
            }
        }

        /// <summary>
        /// Unlike getembed, this leaves the scheme as given and only swaps watch?v= for embed/.
        /// </summary>
        public string GetYoutubeCode(string youtubecode)
        {
            //convert URL of embedded Youtube Code
            return youtubecode.Replace("watch?v=", "embed/");
        }


        public string GetYoutubeVideoID(string youtubecode)
        {
            // Returns the text between the first and second equals sign, so watch?v=abc&t=5 yields
            // abc&t; a link with no equals sign throws IndexOutOfRangeException.
            return youtubecode.Split('=')[1];
        }


    }
}
