/*
 * Looks up one active, undeleted page record by the route's or query string's name, then copies
 * its title and meta description and keywords onto the page, sending the browser home when nothing
 * matches.
 */
using System;
using System.Linq;
using System.Web;
using BelvaNor_Lib.EF;
using System.Data.Entity.Validation;
using System.Data.Entity.Infrastructure;

namespace SolmeMex.Language.En
{
    public partial class InnerPage : System.Web.UI.Page
    {
        private BelvaNor_Lib.EF.BGEntities DbContext = new BGEntities();
        public WPM_Pages PageData;
        protected void Page_Load(object sender, EventArgs e)
        {
            string name = Convert.ToString(Page.RouteData.Values["PageName"] ?? Request.QueryString["PageName"]);
            PageData = DbContext.WPM_Pages.Where(x => x.Wpm_PageName == name && x.Wpm_IsDeleted == false && x.Wpm_IsActive == true).FirstOrDefault();
            // Redirect's default ending of the response stops this handler, so the null record
            // below is never read.
            if (PageData == null) Response.Redirect("/");
            Title = PageData.Wpm_PageTitle;
            MetaDescription = PageData.Wpm_MetaDescription;
            MetaKeywords = PageData.Wpm_MetaKeywords;
        }
    }
}
