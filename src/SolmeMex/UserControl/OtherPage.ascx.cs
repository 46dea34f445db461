/*
 * Fills the footer's other-pages repeater on every load, postbacks included, with pages from menu
 * 3. GetSubMenuFooter asks GetPages for id 0. That returns the published, undeleted, language-2
 * root pages named Footer_Other_Pages, sorted by display order. With a positive id, GetPages
 * instead looks for child pages of that id in the same menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeMex.UserControl
{
    public partial class OtherPage : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            GetSubMenuFooter();
        }
        #region Some Method

        protected void GetSubMenuFooter()
        {
            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
               

                Repeater_MenuFooter.DataSource = GetPages(0);
                Repeater_MenuFooter.DataBind();
            }
        }
        /// <summary>
        /// Each call opens its own context and runs the query with ToList before the context is
        /// disposed, so callers get a finished list, never a pending query.
        /// </summary>
        public List<BelvaNor_Lib.EF.WPM_Pages> GetPages(int Wpm_PageUID)
        {
            using (BelvaNor_Lib.EF.BGEntities bGEntities = new BelvaNor_Lib.EF.BGEntities())
            {
                // Both Wpm_ParentID conditions must hold, so only an argument of 1 can return
                // rows; any other positive id gives an empty list.
                if (Wpm_PageUID > 0)
                {
                    return bGEntities.WPM_Pages.Where(x => x.LangID == 2 &&
                                                      x.Wpm_Publish == true &&
                                                      x.Wpm_IsDeleted == false &&
                                                      x.Wpm_MenuNo == 3 &&
                                                      x.Wpm_ParentID == Wpm_PageUID &&
                                                      x.Wpm_ParentID == 1).OrderBy(x => x.Wpm_DisplayOrder).ToList();
                }
                else
                {
                    // Zero or negative ids take this branch: pages with no parent and exactly this
                    // name.
                    return bGEntities.WPM_Pages.Where(x => x.LangID == 2 &&
                                                       x.Wpm_Publish == true &&
                                                       x.Wpm_IsDeleted == false &&
                                                       x.Wpm_MenuNo == 3 &&
                                                       x.Wpm_ParentID == null &&
                                                       x.Wpm_PageName == "Footer_Other_Pages").OrderBy(x => x.Wpm_DisplayOrder).ToList();
                }

            }

        }
        #endregion
    }
}
