/*
 * Admin page listing every language, published or not, in DisplayOrder. It offers commands to
 * toggle publishing, to delete a language and to save new display orders typed into the repeater
 * rows. Each action opens its own context, saves, and rebinds the repeater through
 * FillRepeter_MenuPages. The language drop-down holds published languages only and is preselected
 * from the DefaultLang app setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BelvaNor_Lib.EF;
using System.Data.Entity;

namespace SolmeMex.Admins.Modules.Languages
{
using Language = BelvaNor_Lib.EF.Language;
public class Lang : System.Web.UI.Page
{
    protected DropDownList ddlLanguage;
    protected DropDownList ddlSliderNo;
    protected LinkButton Btn_SaveOrder;
    protected Repeater Repeater_MenuPages;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            FillLanguageDdl();
            FillRepeter_MenuPages();

        }
    }

    protected void FillLanguageDdl()
    {
        using(BGEntities DbContext = new BGEntities())
        {
        ddlLanguage.DataSource = DbContext.Languages.Where(x=> x.Published == true).ToList();
        ddlLanguage.DataTextField = "Name";
        ddlLanguage.DataValueField = "LangUID";
		ddlLanguage.DataBind();
        ddlLanguage.SelectedValue = Common.GeneralUtilities.AppSettings("DefaultLang");
        DbContext.Dispose();
        }
    }

    protected void Btn_SaveOrder_Click(object sender, EventArgs e)
    {
        SaveOrder();
        FillRepeter_MenuPages();
    }
    /// <summary>
    /// Unlike the drop-down, this list includes unpublished languages, so they can be published
    /// again.
    /// </summary>
    public void FillRepeter_MenuPages()
    {
        using(BGEntities DbContext = new BGEntities())
        {
        List<Language> list = DbContext.Languages.OrderBy(x => x.DisplayOrder).ToList();
        Repeater_MenuPages.DataSource = list;
        Repeater_MenuPages.DataBind();
        DbContext.Dispose();
        }
    }
    protected void SaveOrder()
    {
         using(BGEntities DbContext = new BGEntities())
         {
        // Rows are matched to records through the LblUID label's text. A row whose order text is
        // not numeric throws in Convert.ToInt32 after the earlier rows were already saved.
        for (int i = 0; i <= Repeater_MenuPages.Items.Count - 1; i++)
        {

            TextBox txt_orderby = new TextBox();
            Label lbl_LangID = new Label();


            txt_orderby = (TextBox)Repeater_MenuPages.Items[i].FindControl("TxtOrderBy");
            lbl_LangID = (Label)Repeater_MenuPages.Items[i].FindControl("LblUID");
            int LangID = Convert.ToInt32(lbl_LangID.Text);

            Language Language = DbContext.Languages.Where(x => x.LangUID == LangID).FirstOrDefault();
            Language.DisplayOrder = Convert.ToInt32(txt_orderby.Text);
            DbContext.SaveChanges();

        }


        FillRepeter_MenuPages();
        string message = "Done, <br/> Pages Order saved";
        // Emits a startup script that calls MessageShow with the message; the message contains no
        // quotes, so it sits inside the single-quoted script literal unchanged.
        ScriptManager.RegisterStartupScript(Page, GetType(), "script", "MessageShow('" + message + "');", true);
        DbContext.Dispose();
        }

    }

    protected void Repeater_Language_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        switch (e.CommandName)
        {
            case "Publish":
                int id = Convert.ToInt32(e.CommandArgument);

                using(BGEntities DbContext = new BGEntities())
                {
                Language Language = DbContext.Languages.Where(x=> x.LangUID == id).FirstOrDefault();
                // Flips the flag, so the same command both publishes and unpublishes.
                Language.Published = !Language.Published;
                DbContext.SaveChanges();
                FillRepeter_MenuPages();
                }
                break;
            case "Delete":
                int LangID = Convert.ToInt32(e.CommandArgument);

                using (BGEntities DbContext = new BGEntities())
                {
                    Language Language = DbContext.Languages.Find(LangID);
                    DbContext.Languages.Remove(Language);
                    DbContext.SaveChanges();
                    FillRepeter_MenuPages();

                }

                break;
            default:
                break;
        }
    }
}
}
