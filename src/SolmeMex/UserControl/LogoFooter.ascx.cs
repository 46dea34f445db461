/*
 * Fills the footer's about-us repeater on every load, postbacks included, with the pages titled
 * "Footer AboutUs".
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;

namespace SolmeMex.UserControl
{
    public partial class LogoFooter : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            GetAboutusFooter();
        }
        #region Some Method
        protected void GetAboutusFooter()
        {
            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                // The title must match exactly, and there is no language, publish or deletion
                // filter, so every row with that title is bound.
                var list = db.WPM_Pages.Where(x => x.Wpm_PageTitle == "Footer AboutUs").ToList();          
                Reppeater_AboutUSFooter.DataSource = list;
                Reppeater_AboutUSFooter.DataBind();
                
            }
        }
        #endregion
    }
}
