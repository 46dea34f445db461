/*
 * An admin form creates or edits a product attribute: an active flag plus one name and description
 * per published language. On the first request, Page_Load binds the published languages to two
 * repeaters, one for tabs and one for content panels. When an id is in the query string, it then
 * fills each panel from the attribute's stored translations. HF_AttributeID carries that id across
 * postbacks and decides whether BtnSubmit_Click1 edits or adds, and which row Btn_Delete_Click
 * removes. Every path ends by redirecting to ProductAttributeList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;

namespace SolmeMex.Admins.Modules.AttributesOfProduct
{
    using Language = BelvaNor_Lib.EF.Language;
    public partial class ProductAttributeAddEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The language repeaters must be bound before GetProductAttributeInfo runs, because it
            // fills text boxes by walking RepLanguageTapContant.Items. With no id in the query
            // string, the panels stay empty for a new attribute.
            if (!IsPostBack)
            {
                FillCurrentLanguage();
                if (Request.QueryString["id"] != null)
                {
                    GetProductAttributeInfo();
                }
            }
        }

        protected void FillCurrentLanguage()
        {
            using (BGEntities db = new BGEntities())
            {
                // Only published languages get a tab, so an edit only reads and writes
                // translations for those languages.
                List<Language> list = db.Languages.Where(w => w.Published == true).ToList();

                // Both repeaters get the same list in the same order, so tab n and content panel n
                // refer to the same language.
                RepLanguageTaps.DataSource = list;
                RepLanguageTaps.DataBind();

                RepLanguageTapContant.DataSource = list;
                RepLanguageTapContant.DataBind();
            }
        }

        protected void GetProductAttributeInfo()
        {
            using (BGEntities db = new BGEntities())
            {
                if (Request.QueryString["id"] != null)
                {
                    // Copying the id into the hidden field keeps it across postbacks. A non-empty
                    // value makes BtnSubmit_Click1 take the edit branch.
                    HF_AttributeID.Value = Request.QueryString["id"];
                    int hf_Attribute = Convert.ToInt32(HF_AttributeID.Value);

                    // The inner join yields one row per translation, and FirstOrDefault keeps just
                    // one. That row still carries the attribute's whole ProductAttributeLanguages
                    // collection, so every translation reaches the loop below.
                    var result = (from u in db.ProductAttributes
                                  join x in db.ProductAttributeLanguages
                                  on u.Id equals x.ProductAttributeID
                                  where u.Id == hf_Attribute
                                  select new
                                  {
                                      ProductAttributeLanguagesList = u.ProductAttributeLanguages,
                                      Active = u.isActive
                                  }).FirstOrDefault();

                    CH_Active.Checked = result.Active;
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        TextBox Tb_Name = (item.FindControl("TxtAttributeName") as TextBox);
                        TextBox Tb_Desc = (item.FindControl("TxtAttributeDesc") as TextBox);
                        HiddenField Hf_LanguageID = (item.FindControl("HF_LanguageID") as HiddenField);
                        var LanguageID = Convert.ToInt32(Hf_LanguageID.Value);
                        // Translations are matched to panels by comparing language ids as strings.
                        // For example, the panel whose HF_LanguageID is "2" gets the name and
                        // description of the translation with LanguageID 2. A language with no
                        // stored translation keeps empty boxes.
                        foreach (var obj in result.ProductAttributeLanguagesList)
                        {
                            if (Hf_LanguageID.Value == obj.LanguageID.ToString())
                            {
                                Tb_Name.Text = obj.ProductAttributeName;
                                Tb_Desc.Text = obj.ProductAttributeDescription;
                            }
                        }
                    }
                }
                else
                {
                    this.Page.Title = "New Attribute ";
                }
            }
        }

        protected void BtnSubmit_Click1(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {
                ProductAttribute obj = new ProductAttribute();
                ProductAttributeLanguage objLang = new ProductAttributeLanguage();

                // An empty hidden field means the page was opened without an id, so a new
                // attribute is added.
                if (HF_AttributeID.Value != "")
                {
                    //Edit
                    int Attribute_ID = Convert.ToInt32(HF_AttributeID.Value);
                    //Begin: Clear Data
                    db.ProductAttributeLanguages.RemoveRange(db.ProductAttributeLanguages.Where(x => x.ProductAttributeID == Attribute_ID).ToList());
                    //End: Clear Data

                    obj = db.ProductAttributes.Where(x => x.Id == Attribute_ID).FirstOrDefault();
                    var objLanguage = db.ProductAttributeLanguages.Where(x => x.ProductAttributeID == Attribute_ID).FirstOrDefault();
                    //Start Editing
                    obj.isActive = CH_Active.Checked;
                    obj.DateModified = DateTime.UtcNow;
                    // This single SaveChanges commits both the removal of every old translation
                    // and the attribute update. The loop below then inserts a fresh translation
                    // set.
                    db.SaveChanges();
                    //End Editing

                    // Start Multi Language
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        // One row is written per repeater item, even when its boxes are blank.
                        // With three published languages the attribute ends up with three
                        // translation rows.
                        ProductAttributeLanguage attributeLanguage = new ProductAttributeLanguage();
                        HiddenField Hf_LanguageID = (item.FindControl("HF_LanguageID") as HiddenField);
                        TextBox Tb_Name = (item.FindControl("TxtAttributeName") as TextBox);
                        TextBox Tb_Desc = (item.FindControl("TxtAttributeDesc") as TextBox);
                        attributeLanguage.ProductAttributeID = obj.Id;
                        attributeLanguage.LanguageID = Convert.ToInt32(Hf_LanguageID.Value);
                        attributeLanguage.ProductAttributeName = Tb_Name.Text;
                        attributeLanguage.ProductAttributeDescription = Tb_Desc.Text;
                        db.ProductAttributeLanguages.Add(attributeLanguage);
                        db.SaveChanges();
                    }
                    //End Multi Language
                    Response.Redirect("/Admins/Modules/AttributesOfProduct/ProductAttributeList");
                }
                else
                {
                    //Add                    

                    // Start modifying
                    obj.isActive = CH_Active.Checked;
                    // Both timestamps use UTC, and on creation they are equal.
                    obj.DateCreated = DateTime.UtcNow;
                    obj.DateModified = DateTime.UtcNow;
                    db.ProductAttributes.Add(obj);
                    // The attribute is saved before the language loop so that obj.Id can be
                    // written into each translation row's ProductAttributeID.
                    db.SaveChanges();
                    // The hidden field is set to the new id right after the insert, before the
                    // translations are written.
                    HF_AttributeID.Value = Convert.ToString(obj.Id);
                    // End modifying

                    // Start Multi Language
                    foreach (RepeaterItem item in RepLanguageTapContant.Items)
                    {
                        ProductAttributeLanguage attributeLanguage = new ProductAttributeLanguage();
                        HiddenField Hf_LanguageID = (item.FindControl("HF_LanguageID") as HiddenField);
                        TextBox Tb_Name = (item.FindControl("TxtAttributeName") as TextBox);
                        TextBox Tb_Desc = (item.FindControl("TxtAttributeDesc") as TextBox);
                        attributeLanguage.ProductAttributeID = obj.Id;
                        attributeLanguage.LanguageID = Convert.ToInt32(Hf_LanguageID.Value);
                        attributeLanguage.ProductAttributeName = Tb_Name.Text;
                        attributeLanguage.ProductAttributeDescription = Tb_Desc.Text;
                        db.ProductAttributeLanguages.Add(attributeLanguage);
                        db.SaveChanges();
                    }
                    //End Multi Language
                }
                // On success, both branches return the admin to the attribute list.
                Response.Redirect("/Admins/Modules/AttributesOfProduct/ProductAttributeList");
            }
        }

        protected void Btn_Delete_Click(object sender, EventArgs e)
        {
            using (BGEntities db = new BGEntities())
            {
                // The id comes from the hidden field, which is only filled when the page was
                // opened with an id in the query string.
                var hf_attributeId = Convert.ToInt32(HF_AttributeID.Value);
                // The first translation row found for the attribute is removed, followed by the
                // attribute itself. Both removals are committed by the single SaveChanges below.
                ProductAttributeLanguage attributeLanguage = db.ProductAttributeLanguages.Where(c => c.ProductAttributeID == hf_attributeId).FirstOrDefault();
                db.ProductAttributeLanguages.Remove(attributeLanguage);

                ProductAttribute attribute = db.ProductAttributes.Where(c => c.Id == hf_attributeId).FirstOrDefault();
                db.ProductAttributes.Remove(attribute);

                db.SaveChanges();
                Response.Redirect("/Admins/Modules/AttributesOfProduct/ProductAttributeList");

            }
        }

    }
}
