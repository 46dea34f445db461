/*
 * Binds every social media row to the footer repeater on each load, postbacks included, sorted by
 * the rows' OrderBy column.
 */
using System;
using System.Linq;

namespace SolmeMex.UserControl
{
    public partial class SocialMediaFooter : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            GetSocialMediaFooter();
        }
        #region Some Method

        protected void GetSocialMediaFooter()
        {
            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                // No filter is applied; an empty table just binds no items.
                var list = db.SocialMedias.OrderBy(x=>x.OrderBy).ToList();
                Repeater_SocialMedia.DataSource = list;
                Repeater_SocialMedia.DataBind();

            }
        }
        #endregion

    }
}
