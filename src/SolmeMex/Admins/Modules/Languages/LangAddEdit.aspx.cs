/*
 * Adds or edits one language's name and culture code. A LangID query value selects edit mode:
 * Fill_LanguageField loads that record into the text boxes on first load, and the value kept in
 * Hf_LangID makes BtnSaveInfo_Click update instead of insert. One context, created with the page
 * instance, serves both the load and the save within a request.
 */
using BelvaNor_Lib.EF;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins.Modules.Languages
{
using Language = BelvaNor_Lib.EF.Language;
public class LangAddEdit : System.Web.UI.Page
{
    protected Label lbl_Pathtitle;
    protected Label LblTitle;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox TxtLangName;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox TxtLangSymbol;
    protected Button BtnCancel;
    protected Button BtnSaveInfo;
    protected HiddenField Hf_LangID;

    /// <summary>
    /// Created per page instance, so a postback gets a fresh context and reloads the record through
    /// Find.
    /// </summary>
    BGEntities DbContext = new BGEntities();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Fill_LanguageField();
            if (Request.QueryString["LangID"] != null)
            {
                Hf_LangID.Value = Request.QueryString["LangID"];
            }
        }
    }
    public void Fill_LanguageField()
    {
        if (Request.QueryString["LangID"] != null)
        {
            Hf_LangID.Value = Request.QueryString["LangID"];
            // Convert.ToInt16 limits the id to 32767; larger values throw OverflowException.
            int id = Convert.ToInt16(Hf_LangID.Value);
            Language Lang = DbContext.Languages.Where(l => l.LangUID == id).FirstOrDefault();
            TxtLangName.Text = Lang.Name;
            TxtLangSymbol.Text = Lang.LanguageCulture;
        }
    }
    protected void BtnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Lang.aspx");
    }

    protected void BtnSaveInfo_Click(object sender, EventArgs e)
    {
        // Hf_LangID keeps its value across the postback, but the id used below is read again from
        // the query string.
        if (Hf_LangID.Value != "")
        {
            int id = Convert.ToInt16(Request.QueryString["LangID"]);

            Language Lang = DbContext.Languages.Find(id);
            Lang.Name = TxtLangName.Text;
            Lang.LanguageCulture = TxtLangSymbol.Text;
            DbContext.SaveChanges();
            Response.Redirect("Lang.aspx");
        }
        else
        {
            // Only Name and LanguageCulture are set; the other columns are left as the new entity
            // has them.
            Language Lang = new Language();
                Lang.Name = TxtLangName.Text;
                Lang.LanguageCulture = TxtLangSymbol.Text;
                DbContext.Languages.Add(Lang);
                DbContext.SaveChanges();
                Response.Redirect("Lang.aspx");
        }
    }

}
}
