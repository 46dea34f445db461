/*
 * Adds or edits one social media record. On first load, an ID in the query string fills the form
 * from the database and puts the ID in a hidden field. The save handler uses that hidden field to
 * choose between updating and inserting. Before saving, it may store an uploaded icon under a new
 * file name. Both save and cancel then return to the list page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using BelvaNor_Lib.Security;
using BelvaNor_Lib.EF;
using Common;

namespace SolmeMex.Admins.Modules.SocialMedia
{
    public partial class SocialMediaAddEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Without an ID the form stays blank, Hf_UID stays empty, and a later save inserts
                // a new record.
                if (Request.QueryString["ID"] != null)
                {
                    using (BGEntities objDB = new BGEntities())
                    {
                        // Hf_UID carries the ID across postbacks, so BtnSaveInfo_Click reads it
                        // instead of the query string.
                        Hf_UID.Value = Request.QueryString["ID"];
                        int SocialID = Convert.ToInt32(Hf_UID.Value);
                        var _currentRecord = new BelvaNor_Lib.EF.SocialMedia();
                        _currentRecord = objDB.SocialMedias
                                                 .Where(x => x.SocialID == SocialID)
                                                 .FirstOrDefault();
                        TxtSocialName.Text = _currentRecord.SocialName;
                        TxtSocialURL.Text = _currentRecord.SocialURL;
                        DdlPublish.SelectedValue = _currentRecord.Publish.ToString();

                        // Hf_Image keeps the stored icon name, so a save without a new upload
                        // writes the same name back.
                        Hf_Image.Value = _currentRecord.SocialIcon;
                        LblTitle.Text = "(" + _currentRecord.SocialName + ")";
                        // When editing, an icon already exists in Hf_Image, so the form no longer
                        // demands an upload.
                        RequiredFieldValidator_Image.Visible = false;
                        if (Hf_Image.Value != "")
                        {
                            // The image URL is the SocialMedia app setting, then '/', then the
                            // stored file name.
                            MainImg.ImageUrl = GeneralUtilities.AppSettings("SocialMedia") + '/' + Hf_Image.Value;

                            MainImg.Visible = true;
                        }
                        else
                        {
                            MainImg.Visible = false;
                        }
                        Title = "Edit Social Media " + LblTitle.Text;
                    }
                }
                else
                {
                    Title = "Add New Social Media";
                }
            }
        }
        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("/Admins/Modules/SocialMedia/SocialMediaList");
        }
        protected void BtnSaveInfo_Click(object sender, EventArgs e)
        {
            // Only an upload that passes IsImageFile replaces the icon. Otherwise Hf_Image keeps
            // the loaded name when editing, or stays empty when adding.
            if (FileUpload1.HasFile && GeneralUtilities.IsImageFile(FileUpload1.FileName))
            {
                // The name is a fresh GUID plus the extension from the last dot, so "logo.png"
                // becomes "<guid>.png" and two uploads never share a name.
                Hf_Image.Value = Guid.NewGuid().ToString() + FileUpload1.FileName.Substring(FileUpload1.FileName.LastIndexOf("."));
                FileUpload1.PostedFile.SaveAs(Server.MapPath(GeneralUtilities.AppSettings("SocialMedia") + Hf_Image.Value));
            }
            using (BGEntities objDB = new BGEntities())
            {
                var _currentRecord = new BelvaNor_Lib.EF.SocialMedia();
                // A non-empty Hf_UID means the record was loaded for editing, so it is updated in
                // place.
                if (Hf_UID.Value != "")
                {
                    int SocialID = Convert.ToInt32(Hf_UID.Value);
                    _currentRecord = objDB.SocialMedias.Where(x => x.SocialID == SocialID).FirstOrDefault();
                    _currentRecord.SocialName = TxtSocialName.Text;
                    _currentRecord.SocialURL = TxtSocialURL.Text;
                    _currentRecord.SocialIcon = Hf_Image.Value;
                    _currentRecord.Publish = Convert.ToBoolean(DdlPublish.SelectedValue);
                    _currentRecord.ModifiedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    _currentRecord.DateModified = DateTime.Now;
                    objDB.SaveChanges();
                }
                else
                {
                    _currentRecord.SocialName = TxtSocialName.Text;
                    _currentRecord.SocialURL = TxtSocialURL.Text;
                    _currentRecord.SocialIcon = Hf_Image.Value;
                    _currentRecord.Publish = Convert.ToBoolean(DdlPublish.SelectedValue);
                    // New records start with OrderBy 1. The list page sorts by this value and lets
                    // it be changed there.
                    _currentRecord.OrderBy = 1;
                    _currentRecord.AddedBy = BaseGlobal.UserProfile.UserEntity.Id;
                    _currentRecord.DateAdded = DateTime.Now;
                    objDB.SocialMedias.Add(_currentRecord);
                    objDB.SaveChanges();
                }
                Response.Redirect("/Admins/Modules/SocialMedia/SocialMediaList");
            }
        }
    }
}
