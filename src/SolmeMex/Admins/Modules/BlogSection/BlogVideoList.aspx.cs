/*
 * Lists the videos of the blog named by the BlogID query value and deletes one on command,
 * rebinding the list afterwards through FillList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;


using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;

namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogVideoList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                FillList();
            }
        }
        protected void FillList()
        {
            using (BGEntities dc = new BGEntities())
            {
                // A missing BlogID converts to 0, and if no blog has that id the category lookup
                // falls back to 0 as well.
                int BlogID = Convert.ToInt32(Request.QueryString["BlogID"]);
                int category_id = dc.Blogs.Where(x => x.BlogUID == BlogID).Select(x => x.CategoryID).FirstOrDefault();
                List<BlogVideo> ListVideos = dc.BlogVideos.Where(v => v.BlogID == BlogID && v.CategoryID == category_id).ToList();
                RepeaterBlogVideos.DataSource = ListVideos;
                RepeaterBlogVideos.DataBind();

            }
        }
        protected void RepeaterBlogVideos_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                using (BGEntities dc = new BGEntities())
                {
                    int VideoUID = Convert.ToInt32(e.CommandArgument);
                    // All rows with that VideoUID are removed together; an unknown id yields an
                    // empty list and nothing is deleted.
                    List<BlogVideo> ListVideo = dc.BlogVideos.Where(x => x.VideoUID == VideoUID).ToList();
                    dc.BlogVideos.RemoveRange(ListVideo);
                    dc.SaveChanges();
                }
                FillList();
            }

        }

    }
}
