/*
 * Lists blog summaries in a repeater, growing the list on demand and optionally narrowing it to
 * one category. FillBlogDetails shows 2 plus an offset read from the HfLoadMore_Btn hidden field,
 * so each load-more click adds 4 to a ViewState counter, copies it into that field and rebinds a
 * longer list. A filter command stores the chosen category id in Session, which FillBlogDetails
 * checks on every bind, so the filter stays in effect for later loads in the same session.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NorsaLor.Language.En.BlogsSection
{
    public partial class BlogList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                FillBlogDetails();
                GetHeaderWord();
            }
        }
        protected void GetHeaderWord()
        {
            using (BGEntities entities = new BGEntities())
            {
                // Binds every page row named "Blogs"; if none match, the header repeater shows no
                // items.
                List<WPM_Pages> ObjHeaderWord = entities.WPM_Pages.Where(x => x.Wpm_PageName == "Blogs").ToList();
                Repeater_HeaderWord.DataSource = ObjHeaderWord;
                Repeater_HeaderWord.DataBind();
            }
        }
        protected void FillBlogDetails()
        {
            int StartIndex = 0;
            // An empty hidden field, as on first load, leaves the offset at 0, so two blogs are
            // shown.
            if (HfLoadMore_Btn.Value != "")
            {
                StartIndex = Convert.ToInt32(HfLoadMore_Btn.Value);
            }
            using (BGEntities entities = new BGEntities())
            {
                if (Session["BlogCategoryId"] != null)
                {
                    int blog_categoryid = Convert.ToInt32(Session["BlogCategoryId"]);
                    // Take counts from the first row each time instead of skipping rows, so the
                    // whole list is rebound: offset 4 gives 6 items and offset 8 gives 10.
                    var blogList = entities.Blogs.Where(x => x.CategoryID == blog_categoryid)
                                   .Select(x=> new
                                   {
                                       image = x.imageThumb,
                                       FirstName = x.Customer.FirstName,
                                       LastName = x.Customer.LastName,
                                       Brief = x.Brief,
                                       AddDate = x.AddDate,
                                       BlogUID = x.BlogUID,
                                       name = x.name
                                   }).Take(2 + StartIndex).ToList();
                    Repeater_BlogDetails.DataSource = blogList;
                    Repeater_BlogDetails.DataBind();
                }
                else
                {
                    var blogList = entities.Blogs
                                   .Select(x => new
                                   {
                                       image = x.imageThumb,
                                       FirstName = x.Customer.FirstName,
                                       LastName = x.Customer.LastName,
                                       Brief = x.Brief,
                                       AddDate = x.AddDate,
                                       BlogUID = x.BlogUID,
                                       name = x.name
                                   }).Take(2 + StartIndex).ToList();
                    Repeater_BlogDetails.DataSource = blogList;
                    Repeater_BlogDetails.DataBind();
                }
            }
        }
        protected void Btn_LoadMore_Click(object sender, EventArgs e)
        {
            int startIndex = 0;
            if (ViewState["ButtonLoadMore"] != null)
            {
                startIndex = (int)ViewState["ButtonLoadMore"];
            }

            // Each click widens the list by four: the first click stores 4 (6 blogs), the second 8
            // (10 blogs).
            startIndex += 4;
            ViewState["ButtonLoadMore"] = startIndex;
            // FillBlogDetails reads the offset from this field, not from ViewState, so the field
            // must be set before the call.
            HfLoadMore_Btn.Value = Convert.ToString(startIndex);

            FillBlogDetails();
        }
        protected void Repeater_FillCategory_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Filter")
            {
                using (BGEntities entities = new BGEntities())
                {
                    // Choosing a category keeps the current load-more offset, so the filtered list
                    // starts at the same length as the list before it.
                    this.Session["BlogCategoryId"] = Convert.ToInt32(e.CommandArgument);
                    this.FillBlogDetails();
                }
            }

        }
    }
}
