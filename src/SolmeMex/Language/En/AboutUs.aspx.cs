/*
 * Renders the English about-us page from the WPM_Pages row named "Aboutus". On the first request
 * Getdata loads the active, non-deleted row into the page title, meta tags and Open Graph tags, or
 * redirects home when there is none. GetAboutInfo then binds the about repeater. Each method opens
 * and disposes its own BGEntities context, so no query result is shared between them.
 */
namespace SolmeMex.Language.En
{
    using BelvaNor_Lib.EF;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public partial class AboutUs : Page
    {
        public string pagea;
        /// <summary>
        /// Set by Getdata to the matched row's Wpm_Content.
        /// </summary>
        public string ContactusContent;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Order matters: Response.Redirect in Getdata ends the response, so GetAboutInfo never
            // runs for a missing page.
            if (!IsPostBack)
            {
                Getdata();
                GetAboutInfo();
            }
        }
        protected void GetHeaderWord()
        {
            using (BGEntities db = new BGEntities())
            {
                // Filters by name alone, unlike Getdata, so deleted or inactive "Aboutus" rows are
                // bound too, and several matching rows give several repeater items.
                List<WPM_Pages> headerWord = db.WPM_Pages.Where(x => x.Wpm_PageName == "Aboutus").ToList();
                Repeater_HeaderWord.DataSource = headerWord;
                Repeater_HeaderWord.DataBind();
            }
        }
        protected void GetAboutInfo()
        {
            using (BGEntities db = new BGEntities())
            {
                // ToList runs the query before the context is disposed, which DataBind on the next
                // lines relies on.
                List<WPM_Pages> aboutInfo = db.WPM_Pages.Where(x => x.Wpm_PageName == "Aboutus").ToList();
                Repeater_About.DataSource = aboutInfo;
                Repeater_About.DataBind();
            }
        }
        private void Getdata()
        {
            using (BGEntities db = new BGEntities())
            {
                //***********  SEO Tag  ***************
                var pageinfo = db.WPM_Pages.Where(x => x.Wpm_IsDeleted == false && x.Wpm_IsActive == true && x.Wpm_PageName == "Aboutus").FirstOrDefault();
                if (pageinfo != null)
                {
                    this.Page.Title = pageinfo.Wpm_PageTitle;
                    this.Page.MetaKeywords = pageinfo.Wpm_MetaKeywords;
                    this.Page.MetaDescription = pageinfo.Wpm_MetaDescription;
                    ContactusContent = pageinfo.Wpm_Content;

                    // Page.Header is only non-null when the head element runs at server; each tag
                    // below is appended as its own meta element.
                    HtmlMeta serverDescriptionMeta = new HtmlMeta();
                    serverDescriptionMeta.Attributes.Add("name", "description");
                    serverDescriptionMeta.Content = pageinfo.Wpm_MetaDescription;
                    this.Page.Header.Controls.Add(serverDescriptionMeta);

                    HtmlMeta serverKeywordsMeta = new HtmlMeta();
                    serverKeywordsMeta.Attributes.Add("name", "keywords");
                    serverKeywordsMeta.Content = pageinfo.Wpm_MetaKeywords;
                    this.Page.Header.Controls.Add(serverKeywordsMeta);

                    // og:title and og:description read back Page.Title and Page.MetaDescription,
                    // so they must stay after those assignments.
                    HtmlMeta ogtitle = new HtmlMeta();
                    ogtitle.Attributes.Add("property", "og:title");
                    ogtitle.Content = Page.Title;
                    this.Page.Header.Controls.Add(ogtitle);

                    HtmlMeta ogurl = new HtmlMeta();
                    ogurl.Attributes.Add("property", "og:url");
                    ogurl.Content = this.Page.Request.Url.AbsoluteUri;
                    this.Page.Header.Controls.Add(ogurl);

                    HtmlMeta ogdesc = new HtmlMeta();
                    ogdesc.Attributes.Add("property", "og:description");
                    ogdesc.Content = this.Page.MetaDescription;
                    this.Page.Header.Controls.Add(ogdesc);
                }
                else
                {
                    Response.Redirect("/");
                }
            }
        }
    }
}
