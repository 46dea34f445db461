/*
 * User control showing the three most recent published blog posts flagged for the home page. It
 * includes author name, brief, date, image and id, and binds on first load only.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;

namespace NorsaLor.UserControl
{
	public class BlogArea : System.Web.UI.UserControl
	{
		protected Repeater Repeater_BlogInfo;

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				FillBlogInfo();
			}
		}

		protected void FillBlogInfo()
		{
			using (BGEntities db = new BGEntities())
			{
				// Reads the related Customer's first and last names in the same query, projecting
				// only the fields the repeater needs.
				var Data_Blog = from x in db.Blogs
						where x.ShowInHomePage == true && x.isPublished == true
						orderby x.AddDate descending
						select new { x.image, x.Customer.FirstName, x.Customer.LastName, x.Brief, x.AddDate, x.BlogUID, x.name };
				// ToList pulls every matching row before Take(3) keeps the first three in memory,
				// so those are the three newest by AddDate.
				Repeater_BlogInfo.DataSource = Data_Blog.ToList().Take(3);
				Repeater_BlogInfo.DataBind();
			}
		}
	}
}
