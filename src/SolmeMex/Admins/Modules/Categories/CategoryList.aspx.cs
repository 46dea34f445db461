/*
 * Admin page that shows every category as an indented tree in a Repeater and handles its row
 * commands: delete, toggling the published, top-menu and home-page flags, and saving the display
 * order. fillList loads the roots and appends each one's descendants depth-first, then binds the
 * list. Each command opens its own context, saves, and rebinds through fillList. Delete and order
 * saving also rebuild the site menu through SaveMenu. Getname and getlevel turn a category's depth
 * into indented HTML, and getlevel counts that depth in the shared rtn field.
 */
using System;
using AjaxControlToolkit;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib;
using BelvaNor_Lib.EF;
using BelvaNor_Lib.BL;
using BelvaNor_Lib.BL.WPM;

namespace SolmeMex.Admins.Modules.Categories
{
    public class CategoryList : System.Web.UI.Page
    {

        #region Propreties

        /// <summary>
        /// Depth counter shared by the recursive getlevel calls; only a call with flag true resets
        /// it, so outside callers must pass true.
        /// </summary>
        int rtn = 0;

        protected LinkButton Btn_SaveOrder;
        protected Repeater RepeaterTbl;

        #endregion

        #region events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request means a postback handler such as SaveOrder reads
            // the rows and text boxes as the user posted them, not a fresh rebinding.
            if (!IsPostBack)
            {
                fillList();
            }
        }

        #endregion

        #region Methods

        private void fillList()
        {
            using (BGEntities DbContext = new BGEntities())
            {
                // The ordered full list is used only to pick the roots; children are queried again
                // per parent in PopulateSublistItem2.
                var categories = DbContext.V_CategouryPopulateList.OrderBy(c => c.DisplayOrder).ThenBy(c => c.ParentCategoryId).ToList();

                var categoriesHierarchy = new List<V_CategouryPopulateList>();
                foreach (var item in categories)
                {
                    // Only rows with ParentCategoryId 0 start a branch, and a row appears only if
                    // its parent was reached from a root.
                    if (item.ParentCategoryId == 0)
                    {
                        categoriesHierarchy.Add(item);
                        // Each root is followed at once by its descendants, giving e.g. A, "__
                        // A1", "____ A1a", "__ A2".
                        PopulateSublistItem2(item.Id, categoriesHierarchy, "__", DbContext);
                    }
                }
                RepeaterTbl.DataSource = categoriesHierarchy;
                RepeaterTbl.DataBind();
            }
        }

        /// <summary>
        /// Runs one query per parent and recurses into each child, adding another "__" to the
        /// prefix at each level; it stops at categories with no children.
        /// </summary>
        private void PopulateSublistItem2(int PageID, List<V_CategouryPopulateList> categoriesHierarchy, string level, BGEntities DbContext)
        {
            foreach (var subCategory in DbContext.V_CategouryPopulateList.Where(x => x.ParentCategoryId == PageID).OrderBy(o => o.DisplayOrder).ToList())
            {
                // The prefix is written onto the queried row only for display; nothing on this
                // path calls SaveChanges.
                subCategory.CategoryName = level + " " + subCategory.CategoryName;
                categoriesHierarchy.Add(subCategory);
                PopulateSublistItem2(subCategory.Id, categoriesHierarchy, level + "__", DbContext);
            }
        }

        /// <summary>
        /// Walks up from category through allCategories by ParentCategoryId, stopping at a missing
        /// or deleted parent, then reverses so the root comes first: C (parent B), B (parent A), A
        /// (parent 0) gives [A, B, C].
        /// </summary>
        public static IList<Category> GetCategoryBreadCrumb(Category category, IList<Category> allCategories)
        {
            if (category == null)
                throw new ArgumentNullException("category");

            var result = new List<Category>();
            var alreadyProcessedCategoryIds = new List<int>();
            while (category != null && //not null
                !category.Deleted) //not deleted
            {
                result.Add(category);
                alreadyProcessedCategoryIds.Add(category.Id);
                category = allCategories.Where(c => c.Id == category.ParentCategoryId).FirstOrDefault();
            }
            result.Reverse();
            return result;
        }


        /// <summary>
        /// Depth 0 gives one minus icon and no padding; depth d &gt; 0 gives two icons and 15*(d-1)
        /// px padding, so depth 1 gives 0px and depth 3 gives 30px.
        /// </summary>
        public string Getname(string str, int id)
        {
            int depth = 0;
            depth = getlevel(id, true);
            if (depth == 0)
            {
                return " <span width='100%' style='padding-left:" + (0 + (15 * depth)) + "px'><i class='fa fa-minus '  width='18px'></i> " + str + " </span>";
            }
            else
            {
                return " <span width='100%' style='padding-left:" + ((0 + (15 * (depth - 1)))) + "px'><i class='fa fa-minus' width='18px'></i><i class='fa fa-minus ' width='18px'></i> " + str + " </span>";
            }


        }

        /// <summary>
        /// Counts ancestors by querying one parent at a time, each level in its own context. For id
        /// 5 with parent 3, and 3 with parent 0: rtn is reset to 0, then becomes 1, the call for 3
        /// returns 0, and 1 is returned. An id that is not found leaves category null and throws
        /// when ParentCategoryId is read.
        /// </summary>
        public int getlevel(int id, bool flag)
        {

            using (BGEntities DbContext = new BGEntities())
            {
                if (flag == true)
                {
                    rtn = 0;
                }

                var category = DbContext.Categories.Where(x => x.Id == id).FirstOrDefault();


                // A root returns 0 without reading rtn; the recursive call's return value is
                // discarded because the count is carried in rtn.
                if (category.ParentCategoryId == 0)
                {
                    return 0;
                }
                else
                {
                    rtn = rtn + 1;
                    getlevel(category.ParentCategoryId, false);
                    return rtn;

                }

            }




        }


        #endregion

        #region buttons

        /// <summary>
        /// Rebuilds the menu HTML through SaveSiteMenu for the language whose LangUID is 2, passing
        /// that language's SEO code and a fixed attribute string for the menu element.
        /// </summary>
        private void SaveMenu()
        {
            using (BGEntities DbContext = new BGEntities())
            {
                var objQ = DbContext.Languages.Where(x => x.LangUID == 2).FirstOrDefault();
                SaveSiteMenu objSiteMenu = new SaveSiteMenu();
                objSiteMenu.Language = objQ.UniqueSeoCode;
                objSiteMenu.LanguageID = 2;
                objSiteMenu.SaveMenu_Html(1, "  id='navigation' class='nav navbar-nav col-lg-12 col-md-12 col-sm-12 col-xs-12 no_padding'");
            }


        }

        /// <summary>
        /// For every command, CommandArgument carries the category id.
        /// </summary>
        protected void RepeaterTbl_ItemCommand1(object source, RepeaterCommandEventArgs e)
        {
            string cmdName = e.CommandName;
            switch (cmdName)
            {
                case "Delete":
                    {
                        int UID = Convert.ToInt32(e.CommandArgument);
                        using (BGEntities DbContext = new BGEntities())
                        {
                            // The language rows are removed and saved before the category row
                            // itself is removed.
                            var objRecordToDelete = DbContext.CategoryLanguages.Where(x => x.CategoryID == UID).ToList();
                            if (objRecordToDelete.Any())
                            {
                                DbContext.CategoryLanguages.RemoveRange(objRecordToDelete);
                                DbContext.SaveChanges();
                            }

                            var objQ = DbContext.Categories.Where(x => x.Id == UID).FirstOrDefault();
                            if (objQ != null)
                            {
                                DbContext.Categories.Remove(objQ);
                                DbContext.SaveChanges();

                                // The menu is rebuilt and the list rebound only when a category
                                // row was found and removed.
                                SaveMenu();

                                fillList();
                            }

                        }
                    }
                    break;


                case "Publish":
                    {
                        int UID = Convert.ToInt32(e.CommandArgument);
                        using (BGEntities DbContext = new BGEntities())
                        {
                            var objQ = DbContext.Categories.Where(x => x.Id == UID).FirstOrDefault();
                            // Flips the flag and rebinds to show the new state; the toggles do not
                            // rebuild the menu.
                            objQ.Published = !objQ.Published;
                            DbContext.SaveChanges();
                            fillList();
                        }
                    }
                    break;

                case "IncludeInTopMenu":
                    {
                        int UID = Convert.ToInt32(e.CommandArgument);
                        using (BGEntities DbContext = new BGEntities())
                        {
                            var objQ = DbContext.Categories.Where(x => x.Id == UID).FirstOrDefault();
                            objQ.IncludeInTopMenu = !objQ.IncludeInTopMenu;
                            DbContext.SaveChanges();
                            fillList();
                        }
                        break;
                    }

                case "ShowOnHomePage":
                    {
                        int UID = Convert.ToInt32(e.CommandArgument);
                        using (BGEntities DbContext = new BGEntities())
                        {
                            var objQ = DbContext.Categories.Where(x => x.Id == UID).FirstOrDefault();
                            objQ.ShowOnHomePage = !objQ.ShowOnHomePage;
                            DbContext.SaveChanges();
                            fillList();
                        }
                        break;
                    }




            }

        }

        #endregion

        /// <summary>
        /// Saves first so the rebinding and the menu rebuild both see the new DisplayOrder values.
        /// </summary>
        protected void Btn_SaveOrder_Click(object sender, EventArgs e)
        {
            SaveOrder();
            fillList();
            SaveMenu();
        }

        protected void SaveOrder()
        {
            using (BGEntities DbContext = new BGEntities())
            {
                // Each row is saved with its own SaveChanges; rows without the hidden id field are
                // skipped, and a non-numeric order box makes Convert.ToInt32 throw a
                // FormatException.
                foreach (RepeaterItem itm in RepeaterTbl.Items)
                {
                    TextBox Txt = new TextBox();
                    HiddenField Hf = new HiddenField();

                    Txt = (TextBox)itm.FindControl("TxtOrderBy");
                    Hf = (HiddenField)itm.FindControl("HfCategoryID");
                    if (Hf != null)
                    {
                        int UID = Convert.ToInt32(Hf.Value);
                        var objQ = DbContext.Categories.Where(x => x.Id == UID).FirstOrDefault();
                        objQ.DisplayOrder = Convert.ToInt32(Txt.Text);
                        DbContext.SaveChanges();

                    }
                }

                string msg = "Done, <br/> Pages Order saved";
                var script = "MessageShow('" + msg + "');";
                // Registers one client call to MessageShow under the key "script", so it runs once
                // after all rows are saved.
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", script, true);

            }
        }

    }
}
