/*
 * Lists every blog row in a repeater and deletes a blog together with its photo and video rows.
 * The list is bound on the first request. After a delete command, the repeater is rebound from a
 * fresh query so the removed blog disappears. Each operation opens its own BGEntities context and
 * disposes it when done.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Linq;


namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogList : System.Web.UI.Page
    {
        public string StrTotalPages;
        public int recordsCount;
        public int PageMaxItems = 25;
        public int Pagenumber;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetArticles(0);
            }
        }
        public void GetArticles(int page)
        {
            using (BGEntities dc = new BGEntities())
            {
                // ToList materializes the rows before binding, so the query runs while the context
                // is still open.
                List<Blog> AllArticles = (from x in dc.Blogs
                               select x).ToList();
                Repeater_Blogs.DataSource = AllArticles;
                Repeater_Blogs.DataBind();
            }
        }

        protected void Repeater_Blogs_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                using (BGEntities dc = new BGEntities())
                {
                    // CommandArgument holds the blog's BlogUID; a non-numeric value makes
                    // Convert.ToInt32 throw before anything is removed.
                    int BlogID = Convert.ToInt32(e.CommandArgument);
                    Blog _blog = dc.Blogs.Where(x => x.BlogUID == BlogID).FirstOrDefault();

                    List<BlogVideo> _Videos = dc.BlogVideos.Where(s => s.BlogID == BlogID).ToList();
                    List<BlogPhoto> _Photos = dc.BlogPhotos.Where(f => f.BlogID == BlogID).ToList();
                    // Photos and then videos are removed before the blog row, each saved as it
                    // goes, so the blog itself is deleted last.
                    if (_Photos != null)
                    {
                        foreach (BlogPhoto item in _Photos)
                        {
                            dc.BlogPhotos.Remove(item);
                            dc.SaveChanges();
                        }
                    }
                    if (_Videos != null)
                    {
                        foreach (BlogVideo item in _Videos)
                        {
                            dc.BlogVideos.Remove(item);
                            dc.SaveChanges();
                        }
                    }
                    // When no blog matches, the removal and rebind are skipped, but the photo and
                    // video rows removed above stay deleted.
                    if (_blog != null)
                    {
                        dc.Blogs.Remove(_blog);
                        dc.SaveChanges();
                        GetArticles(0);
                    }


                }
            }
        }
    }
}
