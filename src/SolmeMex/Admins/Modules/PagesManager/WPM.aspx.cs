/*
 * Runs an admin page that lists the site's pages for the selected language. Menu pages are shown
 * as an indented tree, and independent (non-menu) pages as a flat list. Saving display order,
 * toggling publish or active, and soft-deleting all write straight to WPM_Pages through a fresh
 * BGEntities context. Every menu change then regenerates the stored menu HTML through SaveSiteMenu
 * and rebinds the repeaters. Getname, getlevel, Deletelevel and FormatURL are public so repeater
 * templates can call them per row, and getlevel keeps its running depth in the rtn field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using BelvaNor_Lib.EF;

namespace SolmeMex.Admins.Modules.PagesManager
{
    using Language = BelvaNor_Lib.EF.Language;
    public partial class WPM : System.Web.UI.Page
    {
        /// <summary>
        /// Running depth counter for getlevel's recursion; the outermost call (flag true) resets
        /// it, and each ancestor found adds one.
        /// </summary>
        private int rtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request leaves postbacks to view state. The language list
            // must be bound first, because both fills convert its SelectedValue to int.
            if (!Page.IsPostBack)
            {
                FillLanguageDdl();
                FillRepeter_MenuPages();
                FillRepeter_IndependentPages();
            }
        }

        private void FillLanguageDdl()
        {
            using (var dbContext = new BGEntities())
            {
                // Only published languages are offered. Setting SelectedValue to "2" afterwards
                // requires a published language with LangUID 2 to be in the bound list.
                ddlLanguage.DataSource = dbContext.Languages.Where(x => x.Published == true).ToList();
                ddlLanguage.DataTextField = "Name";
                ddlLanguage.DataValueField = "LangUID";
                ddlLanguage.DataBind();
                ddlLanguage.SelectedValue = "2";
                dbContext.Dispose();
            }
        }

        protected void ddlLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillRepeter_MenuPages();
            FillRepeter_IndependentPages();
        }

        public static void CreateFile(string txt, string strFileName)
        {
            // Clears attributes such as read-only so File.Create can truncate and overwrite the
            // file; the file must already exist for SetAttributes to succeed.
            File.SetAttributes(strFileName, FileAttributes.Normal);
            var sw = new StreamWriter(File.Create(strFileName), System.Text.Encoding.UTF8);
            sw.Write(txt);
            sw.Close();
        }

        public void FillRepeter_IndependentPages(bool IsDeleted = false)
        {
            using (var dbContext = new BGEntities())
            {
                List<WPM_Pages> generatedList = new List<WPM_Pages>();
                int langId = Convert.ToInt32(ddlLanguage.SelectedValue);
                if (ddlLanguage.SelectedValue != "")
                {
                    // Independent pages are the rows that are neither menu items nor soft-deleted,
                    // restricted to the chosen language.
                    generatedList = dbContext.WPM_Pages.Where(x => x.Wpm_IsMenuItem == false && x.Wpm_IsDeleted == false & x.Wpm_IsDeleted == false && x.LangID == langId).ToList();
                }
                else
                {
                    generatedList = dbContext.WPM_Pages.Where(x => x.Wpm_IsMenuItem == false && x.Wpm_IsDeleted == false & x.Wpm_IsDeleted == false).ToList();
                }

                Repeater_IndependentPages.DataSource = generatedList;
                Repeater_IndependentPages.DataBind();
                dbContext.Dispose();
            }
        }

        private void FillRepeter_MenuPages()
        {
            using (var dbContext = new BGEntities())
            {
                var generatedList = new List<WPM_Pages>();
                int langId = Convert.ToInt32(ddlLanguage.SelectedValue);
                int MenuNo = Convert.ToInt32(ddlWpm_MenuNo.SelectedValue);
                // Only rows whose Wpm_ParentID is null are treated as roots here; each root is
                // added and immediately followed by its whole subtree, so the flat list reads in
                // depth-first display order.
                foreach (WPM_Pages menu in dbContext.WPM_Pages.Where(x => x.LangID == langId & x.Wpm_IsDeleted == false & x.Wpm_IsMenuItem == true & x.Wpm_MenuNo == MenuNo & x.Wpm_EnableSub == true).OrderBy(o => o.Wpm_DisplayOrder).ToList())
                {
                    if (menu.Wpm_ParentID == null)
                    {
                        generatedList.Add(menu);
                        PopulateSublistItem2(menu.Wpm_PageUID, generatedList, "__", dbContext);
                    }
                }

                Repeater_MenuPages.DataSource = generatedList;
                Repeater_MenuPages.DataBind();
            }
        }

        /// <summary>
        /// Appends the children of PageID, in display order, to Generatedlist, with each child
        /// directly followed by its own descendants. It issues one query per visited page. A child
        /// is reached only through its parent, so a page whose parent fails the filters (for
        /// example, a deleted parent) never appears.
        /// </summary>
        private void PopulateSublistItem2(int PageID, List<WPM_Pages> Generatedlist, string level, BGEntities DbContext)
        {
            int LangID = Convert.ToInt32(ddlLanguage.SelectedValue);
            int Wpm_MenuNo = Convert.ToInt32(ddlWpm_MenuNo.SelectedValue);
            foreach (var _giMenu in DbContext.WPM_Pages.Where(x => x.Wpm_ParentID == PageID & x.LangID == LangID & x.Wpm_IsDeleted == false & x.Wpm_IsMenuItem == true & x.Wpm_MenuNo == Wpm_MenuNo & x.Wpm_EnableSub == true).OrderBy(o => o.Wpm_DisplayOrder).ToList())
            {
                // Prefixes "__" per depth level: a child of a root gets "__ ", a grandchild "____
                // ". Only the tracked entity changes and this context is never saved, so stored
                // names stay as they were.
                _giMenu.Wpm_PageName = level + " " + _giMenu.Wpm_PageName;
                Generatedlist.Add(_giMenu);
                PopulateSublistItem2(_giMenu.Wpm_PageUID, Generatedlist, level + "__", DbContext);
            }
        }

        private void SaveOrder()
        {
            using (var dbContext = new BGEntities())
            {
                // Pairs each repeater row's hidden UID label with its order text box. A
                // non-numeric order value makes Convert.ToInt32 throw and stops the loop, so rows
                // processed before it stay saved, because each row is committed on its own.
                for (int i = 0; i <= Repeater_MenuPages.Items.Count - 1; i++)
                {
                    TextBox _giTxt_OrderBy = new TextBox();
                    Label _giLbl_ID = new Label();
                    _giTxt_OrderBy = (TextBox)Repeater_MenuPages.Items[i].FindControl("TxtOrderBy");
                    _giLbl_ID = (Label)Repeater_MenuPages.Items[i].FindControl("LblUID");
                    var Lbl_Id = Convert.ToInt32(_giLbl_ID.Text);
                    var EditModel = dbContext.WPM_Pages.Where(x => x.Wpm_PageUID == Lbl_Id).FirstOrDefault();
                    EditModel.Wpm_DisplayOrder = Convert.ToInt32(_giTxt_OrderBy.Text);
                    dbContext.SaveChanges();
                }

                // Rebinds so the list reflects the new Wpm_DisplayOrder sort before the
                // confirmation script runs on the client.
                FillRepeter_MenuPages();
                string _strErrormsg = "Done, <br/> Pages Order saved";
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "MessageShow('" + _strErrormsg + "');", true);


                dbContext.Dispose();
            }
        }

        /// <summary>
        /// Wraps a page name in an indented div for the tree view. Depth 0 gets only the arrow icon
        /// and no padding; depth n gets 15*(n-1) px of padding plus a connector icon. For example,
        /// depth 3 gives padding-left 30px.
        /// </summary>
        public string Getname(string str, int id)
        {
            int count = 0;
            count = getlevel(id, true);

            if (count == 0)
            {
                return " <div width='100%' style='padding-left:" + (15 * count) + "px'><img src='/images/Icon_Right_Arrow.png' border='0px' width='18px'> " + str + " </div>";
            }
            else
            {
                return " <div width='100%' style='padding-left:" + (15 * (count - 1)) + "px'><img src='/images/rtlBottom.gif' border='0px' width='18px'><img src='/images/Icon_Right_Arrow.png' border='0px' width='18px'> " + str + " </div>";
            }
        }

        /// <summary>
        /// Returns how many ancestors a page has by walking Wpm_ParentID upward. A parent of null
        /// or 0 ends the walk. Trace for C→B→A with A a root: getlevel(C,true) sets rtn 0 then 1,
        /// getlevel(B,false) raises it to 2, getlevel(A,false) stops, and the outer call returns 2.
        /// The id and every ancestor must exist, or item is null.
        /// </summary>
        public int getlevel(int id, bool flag)
        {
            using (var dbContext = new BGEntities())
            {
                int num = 0;

                if (flag)
                {
                    rtn = 0;
                }

                var item = dbContext.WPM_Pages.Where(x => x.Wpm_PageUID == id).FirstOrDefault();
                var PageID = item.Wpm_ParentID;
                if (PageID == null || PageID == 0)
                {
                    num = 0;
                }
                else
                {
                    rtn = rtn + 1;
                    PageID = item.Wpm_ParentID;
                    getlevel((int)PageID, false);
                    // Reads rtn only after the recursive call returns, so num holds the total
                    // count from the whole ancestor chain, not just this level's increment.
                    num = rtn;
                }

                return num;
            }
        }

        public bool Deletelevel(string id, bool flag = false)
        {
            using (var dbContext = new BGEntities())
            {
                int ID = Convert.ToInt32(id);
                // Counts non-deleted children across all languages and menus, not only the current
                // filter.
                int _intCount = dbContext.WPM_Pages.Where(x => x.Wpm_IsDeleted == false & x.Wpm_ParentID == ID).ToList().Count;
                // The result is true only when the page has no live children and the caller passed
                // flag true; with the default flag it is always false.
                if (_intCount == 0)
                {
                    if (flag)
                        return true;
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            }
        }

        private void SaveMenu()
        {
            using (var dbContext = new BGEntities())
            {
                int lang_id = Convert.ToInt32(ddlLanguage.SelectedValue);
                // The language's UniqueSeoCode is handed to SaveSiteMenu along with the numeric
                // id.
                Language lang = dbContext.Languages.Where(x=>x.LangUID == lang_id).FirstOrDefault();

                BelvaNor_Lib.BL.WPM.SaveSiteMenu _SiteMenu = new BelvaNor_Lib.BL.WPM.SaveSiteMenu();
                _SiteMenu.Language = lang.UniqueSeoCode;
                _SiteMenu.LanguageID = Convert.ToInt32(ddlLanguage.SelectedValue);

                // Only menu numbers 1, 2 and 4 regenerate HTML; any other selected value saves
                // nothing. The string argument holds the attributes for the generated menu
                // element.
                switch (ddlWpm_MenuNo.SelectedValue)
                {
                    case "1":
                        _SiteMenu.SaveMenu_Html(1, "  id='navigation' class='nav navbar-nav col-lg-12 col-md-12 col-sm-12 col-xs-12 no_padding'");
                        break;
                    case "2":
                        _SiteMenu.SaveMenu_Html(2, " id='navigation' class='nav navbar-nav col-lg-12 col-md-12 col-sm-12 col-xs-12 no_padding'");
                        break;
                    case "4":
                        _SiteMenu.SaveMenu_Html(4, " id='navigation' class='nav navbar-nav col-lg-12 col-md-12 col-sm-12 col-xs-12 no_padding'");
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a page link from the EnableUrlRewrite setting. With "0", an empty Wpm_HttpURL
        /// gives the Default.aspx query form, and a non-empty one falls through to return Url
        /// unchanged. With "1", an empty value gives WebsiteDomain/Pages/Url, and a value starting
        /// with "http" in any case, including https, is returned as is. Otherwise WebsiteDomain is
        /// prefixed, so "about" with domain D yields D/about. Any other setting yields "#".
        /// </summary>
        public string FormatURL(string Url, string Wpm_HttpURL = "")
        {

            switch (BelvaNor_Lib.Common.GeneralUtilities.AppSettings("EnableUrlRewrite"))
            {
                case "0":
                    if (Wpm_HttpURL == "")
                    {
                        return BelvaNor_Lib.Common.GeneralUtilities.AppSettings("WebsiteDomain") + "/Pages/Default.aspx?PageName=" + Url;
                    }
                    break;
                //URL RW
                case "1":
                    if (Wpm_HttpURL == "")
                    {
                        return BelvaNor_Lib.Common.GeneralUtilities.AppSettings("WebsiteDomain") + "/Pages/" + Url;
                    }
                    if (Wpm_HttpURL.Length >= 4 && Wpm_HttpURL.Substring(0, 4).ToLower() == "http")
                    {
                        return Wpm_HttpURL;
                    }
                    else
                    {
                        return BelvaNor_Lib.Common.GeneralUtilities.AppSettings("WebsiteDomain") + "/" + Wpm_HttpURL;
                    }
                default:
                    return "#";
            }

            return Url;
        }

        protected void ddlWpm_MenuNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillRepeter_MenuPages();
        }


        protected void Btn_SaveMenu_Click1(object sender, EventArgs e)
        {
            SaveMenu();
            string _strErrormsg = "Done, <br/> Menu saved";
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "MessageShow('" + _strErrormsg + "');", true);
        }

        protected void Btn_SaveOrder_Click1(object sender, EventArgs e)
        {
            SaveOrder();
            // Regenerates the stored menu HTML so the new order takes effect on the site, not only
            // in this list.
            SaveMenu();
            FillRepeter_MenuPages();
        }


        protected void Repeater_MenuPages_ItemCommand1(object source, RepeaterCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                // Toggles the publish flag, then rebinds and regenerates the menu so the saved
                // HTML matches the database.
                case "Publish":
                    {
                        int UID = Convert.ToInt32(e.CommandArgument);

                        using (var dbContext = new BGEntities())
                        {
                            var EditModel = dbContext.WPM_Pages.Where(x => x.Wpm_PageUID == UID).FirstOrDefault();
                            EditModel.Wpm_Publish = !EditModel.Wpm_Publish;
                            dbContext.SaveChanges();

                            FillRepeter_MenuPages();
                            SaveMenu();
                            dbContext.Dispose();
                        }
                    }
                    break;

                // Same flow as Publish, but toggles Wpm_IsActive.
                case "Active":
                    {
                        int UID = Convert.ToInt32(e.CommandArgument);

                        using (var dbContext = new BGEntities())
                        {
                            var EditModel = dbContext.WPM_Pages.Where(x => x.Wpm_PageUID == UID).FirstOrDefault();
                            EditModel.Wpm_IsActive = !EditModel.Wpm_IsActive;
                            dbContext.SaveChanges();

                            FillRepeter_MenuPages();
                            SaveMenu();
                            dbContext.Dispose();
                        }
                    }
                    break;

                case "Delete":
                    {
                        int intUID = Convert.ToInt32(e.CommandArgument);

                        using (var dbContext = new BGEntities())
                        {
                            var EditModel = dbContext.WPM_Pages.Where(x => x.Wpm_PageUID == intUID).FirstOrDefault();
                            // Soft delete keeps the row. Its children keep pointing at it and
                            // therefore drop out of the menu tree, since FillRepeter_MenuPages
                            // reaches children only through a live parent.
                            EditModel.Wpm_IsDeleted = true;
                            dbContext.SaveChanges();

                            FillRepeter_MenuPages();
                            SaveMenu();
                            dbContext.Dispose();
                        }
                    }
                    break;
            }
        }

        protected void Repeater_IndependentPages_ItemCommand1(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                int UID = Convert.ToInt32(e.CommandArgument);

                using (var dbContext = new BGEntities())
                {
                    var EditModel = dbContext.WPM_Pages.Where(x => x.Wpm_PageUID == UID).FirstOrDefault();
                    EditModel.Wpm_IsDeleted = true;
                    dbContext.SaveChanges();
                    // No SaveMenu here, since independent pages are the rows filtered as non-menu
                    // items.
                    FillRepeter_IndependentPages();
                    dbContext.Dispose();
                }
            }
        }

    }
}
