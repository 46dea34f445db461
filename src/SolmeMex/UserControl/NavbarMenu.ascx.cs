/*
 * Binds the navbar submenu repeater with menu-1 pages that have a parent. It does this only on the
 * first request: postbacks skip the query, so the repeater is not rebound here.
 */
using System;
using System.Linq;
using System.Web.UI;

namespace SolmeMex.UserControl
{
    public partial class NavbarMenu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
            if (!IsPostBack)
            {
                
                GetNavbarMenu();
                
            }
        }
        #region Some Method

        protected void GetNavbarMenu()
        {
            using (BelvaNor_Lib.EF.BGEntities db = new BelvaNor_Lib.EF.BGEntities())
            {
                // Keeps language-2 pages that are published, not deleted and not named Home. The
                // non-null parent condition leaves out top-level pages, and the rows follow
                // Wpm_DisplayOrder.
                var list = db.WPM_Pages.Where(x => x.LangID == 2 && x.Wpm_Publish == true && x.Wpm_IsDeleted == false && x.Wpm_MenuNo == 1 && 

                                              x.Wpm_ParentID != null && x.Wpm_PageName != "Home")

                                              .OrderBy(x=>x.Wpm_DisplayOrder)
                                              
                                              .ToList();

                Repeater_SubMenu.DataSource = list;
                Repeater_SubMenu.DataBind();
            }
        }
        #endregion
    }
}
