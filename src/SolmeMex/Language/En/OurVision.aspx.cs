/*
 * Serves the "Our Vision" content page. On a first load it fetches the active, non-deleted page
 * record named "Our Vision". It applies that record's title, keywords and description to the page,
 * keeps its content in a public field, and appends meta and Open Graph tags to the head. It then
 * binds the matching records to Repeater_About. If nothing matches, the visitor is sent to "/".
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BelvaNor_Lib.EF;

namespace NorsaLor.Language.En
{
	public class OurVision : System.Web.UI.Page
	{
		public string pagea;
		public string ContactusContent;
		protected Repeater Repeater_HeaderWord;
		protected Repeater Repeater_About;

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				Getdata();
				GetOurVisionInfo();
			}
		}

		/// <summary>
		/// Uses the same filter as the other queries and binds the result to Repeater_HeaderWord.
		/// </summary>
		protected void GetHeaderWord()
		{
			using (BGEntities db = new BGEntities())
			{
				var headerWord = db.WPM_Pages.Where(x => (x.Wpm_IsDeleted == false) && (x.Wpm_IsActive == true) && x.Wpm_PageName == "Our Vision").ToList();
				Repeater_HeaderWord.DataSource = headerWord;
				Repeater_HeaderWord.DataBind();
			}
		}

		protected void GetOurVisionInfo()
		{
			using (BGEntities db = new BGEntities())
			{
				var visionInfo = db.WPM_Pages.Where(x => (x.Wpm_IsDeleted == false) && (x.Wpm_IsActive == true) && x.Wpm_PageName == "Our Vision").ToList();
				Repeater_About.DataSource = visionInfo;
				Repeater_About.DataBind();
			}
		}

		/// <summary>
		/// Must run first: when no row exists, Response.Redirect ends the response, so
		/// GetOurVisionInfo does not run.
		/// </summary>
		private void Getdata()
		{
			using (BGEntities dc = new BGEntities())
			{
				// FirstOrDefault gives null when no row matches, which triggers the redirect
				// branch.
				var pageinfo = dc.WPM_Pages.Where(x => (x.Wpm_IsDeleted == false) && (x.Wpm_IsActive == true) && x.Wpm_PageName == "Our Vision").FirstOrDefault();
				if (pageinfo != null)
				{
					Page.Title = pageinfo.Wpm_PageTitle;
					Page.MetaKeywords = pageinfo.Wpm_MetaKeywords;
					Page.MetaDescription = pageinfo.Wpm_MetaDescription;
					ContactusContent = pageinfo.Wpm_Content;
					//page meta tag
					HtmlMeta meta = new HtmlMeta();
					// The head must be a server control, or Header is null and adding the tags
					// fails.
					HtmlHead head = this.Page.Header;
					meta.Attributes.Add("name", "description");
					meta.Content = pageinfo.Wpm_MetaDescription;
					head.Controls.Add(meta);
					HtmlMeta meta1 = new HtmlMeta();
					meta1.Attributes.Add("name", "keywords");
					meta1.Content = pageinfo.Wpm_MetaKeywords;
					head.Controls.Add(meta1);
					HtmlMeta meta2 = new HtmlMeta();
					meta2.Attributes.Add("property", "og:title");
					// Uses the title assigned above from the record.
					meta2.Content = Page.Title;
					head.Controls.Add(meta2);
					HtmlMeta meta3 = new HtmlMeta();
					meta3.Attributes.Add("property", "og:url");
					// Uses the full absolute URL of the current request.
					meta3.Content = Page.Request.Url.AbsoluteUri;
					head.Controls.Add(meta3);
					HtmlMeta meta4 = new HtmlMeta();
					meta4.Attributes.Add("property", "og:description");
					meta4.Content = Page.MetaDescription;
					head.Controls.Add(meta4);
					//page meta tag
				}
				else
				{
					Response.Redirect("/");
				}
			}
		}
	}
}
