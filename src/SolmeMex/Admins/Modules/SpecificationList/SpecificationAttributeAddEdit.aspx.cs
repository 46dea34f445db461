/*
 * Runs an admin page that creates or edits a specification attribute, with one name per published
 * language, and manages the attribute's options. Page_Load picks the mode from the id query value:
 * with an id it loads the display order and names and shows the options panel, and without one it
 * hides that panel. The hidden field HF_SpecificationID is the shared state: Save chooses edit or
 * add by whether it is empty, and FillOptions and the option handlers read the attribute id from
 * it. HF_OptionID likewise switches the option form between adding and editing. Each handler opens
 * its own short-lived context.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins.Modules.SpecificationList
{
    using Language = BelvaNor_Lib.EF.Language;
    public partial class SpecificationAttributeAddEdit : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading runs only on the first request; on postbacks the repeaters and text boxes
            // keep their values through ViewState, so Save reads what the user typed and not
            // freshly loaded data.
            if (!IsPostBack)
            {
                // This must run before the name loop below, because that loop walks the repeater
                // items that this DataBind creates.
                FillCurrentLanguage();

                using (BGEntities entity = new BGEntities())
                {
                    // This block only reads data and never saves, so turning off change detection
                    // and validation only saves work.
                    entity.Configuration.AutoDetectChangesEnabled = false;
                    entity.Configuration.ValidateOnSaveEnabled = false;

                    List<Language> languages = entity.Languages.ToList();


                    // if id is not null , Edit page
                    if (Request.QueryString["id"] != null)
                    {
                        // The id is copied into the hidden field so that postbacks, such as Save
                        // or the option handlers, still know the attribute after the query string
                        // is gone.
                        HF_SpecificationID.Value = Request.QueryString["id"];
                        int specification_id = Convert.ToInt32(HF_SpecificationID.Value);

                        // The inner join yields rows only when the attribute has at least one
                        // language row. An existing attribute with no names therefore gives null
                        // and is treated as missing. AttributeLanguageList holds every language
                        // row of the attribute, not only the joined one.
                        var Specification = entity.SpecificationAttributes.Join(
                            entity.SpecificationAttributeLanguages,
                            u => u.Id,
                            x => x.SpecificationAttributeID, (u, x) => new { u, x }).Where(joined => joined.u.Id == specification_id).Select(
                            joined => new
                            {
                                AttributeLanguageList = entity.SpecificationAttributeLanguages.Where(l => l.SpecificationAttributeID == joined.u.Id),
                                Name = joined.x.SpecificationName,
                                DisplayOrder = joined.u.DisplayOrder
                            }
                        ).FirstOrDefault();
                        if (Specification == null)
                        {
                            // Response.Redirect with just a URL ends the request, so the code
                            // below does not run for a null result.
                            Response.Redirect("/Admins/Modules/SpecificationList/SpecificationAttributeList");
                        }

                        // fill specification attribute filds
                        TxtDisplayOrder.Text = Convert.ToString(Specification.DisplayOrder);
                        
                        // Each repeater item is one published language. A language with no stored
                        // name keeps an empty text box.
                        foreach (RepeaterItem item in RepLanguageTapContant.Items)
                        {
                            TextBox TxtAttributeSpecificationName = item.FindControl("TxtAttributeSpecificationName") as TextBox;

                            // Each item's hidden field carries the language id that is matched
                            // against SpecAtt.LanguageID below.
                            int language_id = Convert.ToInt32((item.FindControl("HF_LanguageID") as HiddenField).Value);

                            foreach (SpecificationAttributeLanguage SpecAtt in Specification.AttributeLanguageList)
                            {
                                if (HF_SpecificationID.Value == SpecAtt.SpecificationAttributeID.ToString() && SpecAtt.LanguageID == language_id)
                                {
                                    TxtAttributeSpecificationName.Text = SpecAtt.SpecificationName;
                                }
                            }
                        }
                        // show hidden ongle in edit

                        Panel_Options.Visible = true;

                        // In edit mode the options panel is shown and the message about options is
                        // hidden. Add mode does the reverse, because options need a saved
                        // attribute id.
                        LblOptionTabMsg.Visible = false;

                        // Specification option list
                        FillOptions();

                    }
                    // Add PAge
                    else
                    {
                        // Add mode: there is no attribute id yet, so the options panel stays
                        // hidden until a save gives one.
                        this.Page.Title = "New Specification ";

                        Panel_Options.Visible = false;
                        LblOptionTabMsg.Visible = true;
                    }
                }
            }


        }
        /// <summary>
        /// Binds the same published-language list to both repeaters, the tab headers and the tab
        /// bodies, so their items line up one to one.
        /// </summary>
        protected void FillCurrentLanguage()
        {
            using (BGEntities entity = new BGEntities())
            {
                // get current language
                List<Language> languages = entity.Languages.Where(w => w.Published == true).ToList();

                // pss data to tap
                RepLanguageTaps.DataSource = languages;
                RepLanguageTaps.DataBind();
                // pss data to table
                RepLanguageTapContant.DataSource = languages;
                RepLanguageTapContant.DataBind();
            }
        }
        #region Specification Options
        /// <summary>
        /// Reads the attribute id from HF_SpecificationID, so it may only be called once that field
        /// holds a number. Convert.ToInt32 of an empty string throws FormatException.
        /// </summary>
        private void FillOptions()
        {

            using (BGEntities entity = new BGEntities())
            {
                int specification_id = Convert.ToInt32(HF_SpecificationID.Value);

                // get all specification option list 
                List<SpecificationAttributeOption> options = entity.SpecificationAttributeOptions.Where(c => c.SpecificationAttributeId == specification_id).ToList();

                // pas data to datagrid
                Repeater_OptionsList.DataSource = options;
                Repeater_OptionsList.DataBind();

            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the attribute and one name row per repeater item. Names are not updated in place:
        /// in edit mode all existing language rows are deleted and then recreated from the text
        /// boxes. Both branches end by storing the attribute id in HF_SpecificationID, which the
        /// submit handlers test.
        /// </summary>
        private void Save()
        {
            using (BGEntities entity = new BGEntities())
            {
                SpecificationAttribute specificationAttribute = new SpecificationAttribute();
                SpecificationAttributeLanguage specificationAttributeLanguage = new SpecificationAttributeLanguage();

                // Edit
                if (HF_SpecificationID.Value != "")
                {
                    int specification_id = Convert.ToInt32(HF_SpecificationID.Value);

                    specificationAttribute = entity.SpecificationAttributes.Where(x => x.Id == specification_id).FirstOrDefault();


                    specificationAttributeLanguage = entity.SpecificationAttributeLanguages.Where(x => x.SpecificationAttributeID == specification_id).FirstOrDefault();
                    // All old name rows are marked for removal and deleted by the SaveChanges
                    // below, before the new rows are added. Languages that are no longer published
                    // lose their names this way.
                    entity.SpecificationAttributeLanguages.RemoveRange(entity.SpecificationAttributeLanguages.Where(x => x.SpecificationAttributeID == specification_id).ToList());

                    // A blank or non-numeric display order throws FormatException here, and
                    // nothing is saved.
                    specificationAttribute.DisplayOrder = Convert.ToInt32(TxtDisplayOrder.Text);

                    entity.SaveChanges();

                    // fill other language's specification attribut filds
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        SpecificationAttributeLanguage specAttLang = new SpecificationAttributeLanguage();

                        HiddenField HF_LanguageID = item.FindControl("HF_LanguageID") as HiddenField;
                        TextBox TxtAttributeSpecificationName = item.FindControl("TxtAttributeSpecificationName") as TextBox;


                        // specificationAttribute is the entity loaded above, so each new row
                        // points at the existing attribute.
                        specAttLang.SpecificationAttributeID = specificationAttribute.Id;
                        specAttLang.LanguageID = Convert.ToInt32(HF_LanguageID.Value);
                        specAttLang.SpecificationName = TxtAttributeSpecificationName.Text;



                        entity.SpecificationAttributeLanguages.Add(specAttLang);
                        // Each name row is saved on its own, so a failure part way through leaves
                        // the earlier rows stored.
                        entity.SaveChanges();
                    }

                    // current language filed
                    if (specificationAttributeLanguage != null)
                    {
                        specificationAttributeLanguage.LanguageID = 2;
                    }

                    entity.SaveChanges();

                    HF_SpecificationID.Value = Convert.ToString(specificationAttribute.Id);


                }
                // Add
                else
                {

                    // Same parse rule as in edit mode: the text must be a valid integer.
                    specificationAttribute.DisplayOrder = Convert.ToInt32(TxtDisplayOrder.Text);

                    entity.SpecificationAttributes.Add(specificationAttribute);
                    // The attribute is saved before any name rows, so the Id the rows copy is the
                    // one this save leaves on the entity.
                    entity.SaveChanges();

                    // fill other language's specification attribut filds
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        SpecificationAttributeLanguage specAttLang = new SpecificationAttributeLanguage();

                        HiddenField HF_LanguageID = item.FindControl("HF_LanguageID") as HiddenField;
                        TextBox TxtAttributeSpecificationName = item.FindControl("TxtAttributeSpecificationName") as TextBox;

                        specAttLang.SpecificationAttributeID = specificationAttribute.Id;
                        specAttLang.LanguageID = Convert.ToInt32(HF_LanguageID.Value);
                        specAttLang.SpecificationName = TxtAttributeSpecificationName.Text;

                        entity.SpecificationAttributeLanguages.Add(specAttLang);
                        entity.SaveChanges();
                    }
                    // Storing the new id here makes a later Save on this page take the edit
                    // branch, and it lets the submit handlers redirect.
                    HF_SpecificationID.Value = Convert.ToString(specificationAttribute.Id);
                }
            }
        }
        /// <summary>
        /// Clears the option form and HF_OptionID so that the next option save adds a new option
        /// instead of editing one, then rebinds the options list.
        /// </summary>
        private void ResetOption()
        {
            HF_OptionID.Value = "";

            TxtOptionTitle.Text = "";

            FillOptions();
        }

        #endregion

        #region Event
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            Save();

            // Save sets the hidden field in both branches, so this check holds whenever Save
            // returns without throwing.
            if (HF_SpecificationID.Value != "")
            {
                Response.Redirect("/Admins/Modules/SpecificationList/SpecificationAttributeList");
            }

        }

        protected void Btn_SaveContinue_Click(object sender, EventArgs e)
        {
            Save();

            if (HF_SpecificationID.Value != "")
            {
                // Reopens the page with the id in the query string, so it loads in edit mode with
                // the options panel shown.
                Response.Redirect("/Admins/Modules/SpecificationList/SpecificationAttributeAddEdit?id=" + HF_SpecificationID.Value);
            }
        }

        /// <summary>
        /// Needs HF_SpecificationID to be set, which is true only in edit mode.
        /// </summary>
        protected void Btn_Delete_Click(object sender, EventArgs e)
        {
            using (BGEntities entity = new BGEntities())
            {
                int specification_id = Convert.ToInt32(HF_SpecificationID.Value);

                SpecificationAttribute specificationAttribute = new SpecificationAttribute();
                List<SpecificationAttributeLanguage> specAttLang = new List<SpecificationAttributeLanguage>();
                specificationAttribute = entity.SpecificationAttributes.Where(c => c.Id == specification_id).FirstOrDefault();

                specAttLang = entity.SpecificationAttributeLanguages.Where(c => c.SpecificationAttributeID == specification_id).ToList();
                entity.SpecificationAttributeLanguages.RemoveRange(specAttLang);
                entity.Product_SpecificationAttribute_Mapping.RemoveRange(entity.Product_SpecificationAttribute_Mapping.Where(c => c.SpecificationID == specification_id).ToList());
                entity.SpecificationAttributeOptions.RemoveRange(entity.SpecificationAttributeOptions.Where(c => c.SpecificationAttributeId == specification_id).ToList());
                // Name rows, product mappings and options are deleted and saved first. Only then
                // is the attribute itself removed, so no dependent rows point at it when it goes.
                entity.SaveChanges();
                entity.SpecificationAttributes.Remove(specificationAttribute);
                entity.SaveChanges();
                Response.Redirect("/Admins/Modules/SpecificationList/SpecificationAttributeList");
            }
        }

        #region Specification Options
        /// <summary>
        /// HF_OptionID decides the branch. It is set by the Edit command in the options repeater
        /// and cleared by ResetOption.
        /// </summary>
        protected void BtnSaveOption_Click(object sender, EventArgs e)
        {
            using (BGEntities entity = new BGEntities())
            {
                // Add new option
                if (HF_OptionID.Value == "")
                {
                    int specification_id = Convert.ToInt32(HF_SpecificationID.Value);
                    SpecificationAttributeOption specificationAttributeOption = new SpecificationAttributeOption();
                    specificationAttributeOption.SpecificationAttributeId = specification_id;
                    specificationAttributeOption.Name = TxtOptionTitle.Text;
                    // The option's display order goes through the same integer parse as the
                    // attribute's.
                    specificationAttributeOption.DisplayOrder = Convert.ToInt32(TxtOptionDisplayOrder.Text);

                    entity.SpecificationAttributeOptions.Add(specificationAttributeOption);
                    entity.SaveChanges();

                    FillOptions();
                    // ResetOption also calls FillOptions, so the list is rebound a second time
                    // here.
                    ResetOption();

                }
                // Edit option
                else
                {
                    int specification_id = Convert.ToInt32(HF_SpecificationID.Value);
                    int option_id = Convert.ToInt32(HF_OptionID.Value);

                    SpecificationAttributeOption specificationAttributeOption = new SpecificationAttributeOption();
                    specificationAttributeOption = entity.SpecificationAttributeOptions.Where(p => p.Id == option_id).FirstOrDefault();
                    // The option is moved to the current attribute id and its name and display
                    // order are overwritten from the form.
                    specificationAttributeOption.SpecificationAttributeId = specification_id;
                    specificationAttributeOption.Name = TxtOptionTitle.Text;
                    specificationAttributeOption.DisplayOrder = Convert.ToInt32(TxtOptionDisplayOrder.Text);

                    entity.SaveChanges();
                    FillOptions();
                    ResetOption();

                }

            }
        }
        protected void BtnCancelOption_Click(object sender, EventArgs e)
        {
            ResetOption();
        }
        protected void Repeater_OptionsList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {

            // CommandName and CommandArgument come from the buttons in each options repeater item.
            // The argument is the option id.
            switch (e.CommandName)
            {
                // edit SpecificationOption
                case "Edit":
                    using (BGEntities entity = new BGEntities())
                    {
                        // Setting HF_OptionID switches the next BtnSaveOption click to the edit
                        // branch for this option.
                        HF_OptionID.Value = Convert.ToString(e.CommandArgument);

                        int option_id = Convert.ToInt32(HF_OptionID.Value);

                        SpecificationAttributeOption specificationAttributeOption = entity.SpecificationAttributeOptions.Where(p => p.Id == option_id).FirstOrDefault();

                        // The option form is filled with the stored values for the user to change.
                        TxtOptionTitle.Text = specificationAttributeOption.Name;
                        TxtOptionDisplayOrder.Text = Convert.ToString(specificationAttributeOption.DisplayOrder);

                    }
                    break;
                // Delete SpecificationOption
                case "Delete":
                    using (BGEntities entity = new BGEntities())
                    {
                        int id = Convert.ToInt32(e.CommandArgument);
                        SpecificationAttributeOption specOpt = entity.SpecificationAttributeOptions.Where(p => p.Id == id).FirstOrDefault();

                        // The delete is saved at once and the list is rebound so the row
                        // disappears.
                        entity.SpecificationAttributeOptions.Remove(specOpt);
                        entity.SaveChanges();
                        FillOptions();
                    }
                    break;

                // Default
                default:
                    // Any other command names are ignored.
                    break;
            }
        }
        #endregion

        #endregion
    }
}
