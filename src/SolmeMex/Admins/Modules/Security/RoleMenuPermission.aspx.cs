/*
 * Lets an administrator pick a role and tick which menu entries it may use, shown as a tree. On
 * first load and on each role change, MainMenu and SubMenu rebuild the tree from the menu rows.
 * CheckedMainMenu and CheckedSubMenu then tick the nodes named by the role's rows in V_RoleMenu;
 * ticking only matches nodes that already exist, so building must come first. Submitting replaces
 * the role's RoleMenu rows with one row per ticked node, passes the refreshed role menu to
 * Common.SaveAppMenu, then rebuilds and reticks the tree. Each method opens its own BGEntities
 * context and reads the role from DdlRoles.SelectedValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.Security;
using System.Configuration;
using System.Web.UI.WebControls;
using Menu = BelvaNor_Lib.EF.Menu;


namespace SolmeMex.Admins.Modules.Security
{
    public partial class RoleMenuPermission : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Roles are bound before the tree because CheckedMainMenu reads
                // DdlRoles.SelectedValue to decide which nodes to tick.
                FillRoles();

                MainMenu(TreeView1);
                CheckedMainMenu(TreeView1);
            }
        }

        #region Personal

        #region Personal_Position
        protected void FillRoles()
        {
            using (BGEntities db = new BGEntities())
            {
                // This is a read-only query, so change tracking and save validation are switched
                // off.
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.ValidateOnSaveEnabled = false;
                // Roles with Id 3 and 4 are left out of the list; the user-to-role page excludes
                // the same ids.
                List<CustomerRole> lstRoles = db.CustomerRoles.Where(a => a.Id != 3 & a.Id != 4).ToList();

                DdlRoles.DataTextField = "Name";
                DdlRoles.DataValueField = "Id";
                DdlRoles.DataSource = lstRoles;
                DdlRoles.DataBind();
                // Index 0 makes the first role the one whose menus are shown on first load.
                DdlRoles.SelectedIndex = 0;
                db.Dispose();
            }
        }
        #endregion

        #endregion

        //---- Show Parent Menu
        protected void MainMenu(TreeView TreeView)
        {
            using (BGEntities db = new BGEntities())
            {
                // Clearing first keeps a role change from appending a second copy of the tree.
                TreeView.Nodes.Clear();

                // Only published top-level rows (Parent null) become roots, in OrderBy order.
                List<Menu> mainNodes = db.Menus.Where(a => a.Parent == null & a.Publish == true).OrderBy(a => a.OrderBy).ToList();
                foreach (var item in mainNodes)
                {
                    TreeNode TreeNode = new TreeNode();
                    TreeNode.Text = item.MenuTitleEn;
                    // The node Value holds MenuUID as text; the checking methods compare against
                    // that string and SaveMainMenu parses it back to an int.
                    TreeNode.Value = item.MenuUID.ToString();

                    TreeView.Nodes.Add(TreeNode);
                    // SubMenu fills the whole subtree below this root before the next root is
                    // added.
                    SubMenu(TreeNode, item.MenuUID);
                    TreeView.DataBind();
                }
                db.Dispose();
            }
        }

       
        //---- Show Sub Menu
        protected void SubMenu(TreeNode Node, int MainPageUID)
        {
            using (BGEntities db = new BGEntities())
            {
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.ValidateOnSaveEnabled = false;
                // Children are loaded by Parent alone, with no Publish filter. Each child recurses
                // with its own MenuUID until a row has no children, and every call opens a new
                // context, so the tree costs one query per node.
                List<Menu> SubNodes= db.Menus.Where(a => a.Parent== MainPageUID).OrderBy(a => a.OrderBy).ToList();
                foreach (var item in SubNodes)
                {
                    TreeNode TreeNode = new TreeNode();
                    TreeNode.Text = item.MenuTitleEn;
                    TreeNode.Value = item.MenuUID.ToString();
                    Node.ChildNodes.Add(TreeNode);
                    SubMenu(TreeNode, item.MenuUID);
                }
                db.Dispose();
            }
        }


        //========= Process ================//

        #region Save button


        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {
                Common.SaveAppMenu _SaveAppMenu = new Common.SaveAppMenu();

                // DeleteMenu commits on its own context before the try, so its removals stay saved
                // even if the insert below throws.
                DeleteMenu();
                int RoleID = Convert.ToInt32(DdlRoles.SelectedValue);
                try
                {
                    List<RoleMenu> lsMainPage = new List<RoleMenu>();
                    // Every ticked node at any depth becomes one RoleMenu row; CheckedNodes
                    // reflects the ticks posted back from the browser.
                    lsMainPage = SaveMainMenu(TreeView1);

                    db.RoleMenus.AddRange(lsMainPage);
                    db.SaveChanges();

           
                    List<V_RoleMenu> lst = null;
                    // The role's rows are re-read from the view in OrderBy order after saving, so
                    // the generated menu matches what was just stored.
                    lst = db.V_RoleMenu.Where(m => m.RoleUID == RoleID).OrderBy(m=>m.OrderBy).ToList();
                        if (lst != null)
                        {
                            _SaveAppMenu.Culture = "en-us";
                            _SaveAppMenu.SaveMenu_Html(lst, RoleID, 1, "");
                        }
                

                   

                    TreeView1.Nodes.Clear();
                    TreeView1.DataBind();
                    // The tree is rebuilt and reticked from the database, so the page shows what
                    // was saved rather than the posted ticks.
                    MainMenu(TreeView1);
                    CheckedMainMenu(TreeView1);
                    string strMsgBox = "";
                    strMsgBox = "Successfully Process Status";
                    // Registers a startup script so the browser calls MessageShow with the status
                    // text once the response loads.
                    ScriptManager.RegisterStartupScript(Page, GetType(), "script", "MessageShow('" + strMsgBox + "');", true);


                }
                catch (Exception)
                {
                    string strMsgBox = "";
                    strMsgBox = "Not Successfully Process Status";
                    // Any exception from saving or from menu generation lands here, and only the
                    // failure message is shown.
                    ScriptManager.RegisterStartupScript(Page, GetType(), "script", "MessageShow('" + strMsgBox + "');", true);
                }
                db.Dispose();
            }
        }


        //========= Menu/Run Process ================//

        #region Menu/Run Process


        //--------: Checked Parent/Main Menu  :-----------//
        protected void CheckedMainMenu(TreeView TreeView)
        {
            using (BGEntities db = new BGEntities())
            {
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.ValidateOnSaveEnabled = false;
                List<V_RoleMenu> lst = null;
                int RoleID = Convert.ToInt32(DdlRoles.SelectedValue);
                // Only the chosen role's published top-level rows are matched against the root
                // nodes.
                lst = db.V_RoleMenu.Where(m => m.Parent == null&m.Publish==true& m.RoleUID == RoleID).ToList();
                if (lst != null && lst.Count > 0)
                {
                    for (int i = 0; i <= lst.Count - 1; i++)
                    {
                        // Each role row is compared with every root by string value, so a row
                        // whose menu is not in the tree ticks nothing.
                        foreach (TreeNode TreeNode in TreeView.Nodes)
                        {
                            if (TreeNode.Value == lst[i].MenuUID.ToString())
                            {
                                TreeNode.Checked = true;
                                CheckedSubMenu(TreeNode, lst[i].MenuUID);
                            }
                        }
                    }
                }
                db.Dispose();
            }
        }


        //--------: Checked Sub Menu  :-----------//
        protected void CheckedSubMenu(TreeNode Node, int MainPageUID)
        {
            int RoleID;
            using (BGEntities db = new BGEntities())
            {
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.ValidateOnSaveEnabled = false;
                List<V_RoleMenu> lstSubNodes = null;
                RoleID = Convert.ToInt32(DdlRoles.SelectedValue);
                // The same match runs one level down, over published children of MainPageUID that
                // the role holds, and recurses into each ticked child. A child is reached only
                // through a ticked parent, so a role row under an unticked parent stays unticked.
                lstSubNodes = db.V_RoleMenu.Where(m => m.Parent == MainPageUID&m.Publish==true& m.RoleUID == RoleID).ToList();

                if (lstSubNodes.Count > 0)
                {
                    for (int i = 0; i <= lstSubNodes.Count - 1; i++)
                    {
                        foreach (TreeNode TreeNode in Node.ChildNodes)
                        {
                            if (TreeNode.Value == lstSubNodes[i].MenuUID.ToString())
                            {
                                TreeNode.Checked = true;
                                CheckedSubMenu(TreeNode, lstSubNodes[i].MenuUID);
                            }
                        }
                    }
                }
                db.Dispose();
            }
        }



        //-------- Delete all menus of the selected role. --------------------//

        public void DeleteMenu()
        {
            int RoleID = Convert.ToInt32(DdlRoles.SelectedValue);
            using (BGEntities db = new BGEntities())
            {

                // Removes every RoleMenu row of the selected role, so saving is a full replacement
                // rather than a merge.
                List<RoleMenu> lstMenu = db.RoleMenus.Where(m => m.RoleUID == RoleID).ToList();
                db.RoleMenus.RemoveRange(lstMenu);
                db.SaveChanges();

                db.Dispose();
            }
        }


        public List<RoleMenu> SaveMainMenu(TreeView TreeView)
        {
            List<RoleMenu> lst = new List<RoleMenu>();
            int RoleID = Convert.ToInt32(DdlRoles.SelectedValue);

            foreach (TreeNode TreeNode in TreeView.CheckedNodes)
            {
                RoleMenu MainPage = new RoleMenu();
                MainPage.RoleUID = RoleID;
                MainPage.MenuUID = Convert.ToInt32(TreeNode.Value);
                // Each row is stamped with the creation time and the current user's Id from
                // BaseGlobal.UserProfile.
                MainPage.DateCreated = DateTime.Now;
                MainPage.CreatedBy = BaseGlobal.UserProfile.UserEntity.Id;
                lst.Add(MainPage);
            }
            return lst;
        }
        #endregion

        #endregion


        /// <summary>
        /// A role change rebuilds the tree, which MainMenu clears first, and then ticks the new
        /// role's entries.
        /// </summary>
        protected void DdlRoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            MainMenu(TreeView1);
            CheckedMainMenu(TreeView1);
        }
    }
}
