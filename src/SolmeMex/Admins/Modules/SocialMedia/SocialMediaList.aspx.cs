/*
 * Lists social media records in a repeater sorted by OrderBy. Row commands toggle a record's
 * Publish flag or delete it. A button stores the order numbers typed into each row. Each change is
 * saved through a new context, and the grid is then rebound so it shows the stored data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using BelvaNor_Lib.Security;
using BelvaNor_Lib.EF;

namespace SolmeMex.Admins.Modules.SocialMedia
{
    public partial class SocialMediaList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                FillGrid();
            }
        }
        protected void FillGrid()
        {
            using (BGEntities objDB = new BGEntities())
            {
                // ToList runs the query while the context is still open and gives the repeater a
                // plain list to bind.
                Repeater_SocialMedia.DataSource = objDB.SocialMedias.OrderBy(x => x.OrderBy).ToList();
                Repeater_SocialMedia.DataBind();
            }
        }
        protected void Repeater_SocialMedia_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // For both commands, CommandArgument carries the SocialID of the clicked row.
            switch (e.CommandName)
            {
                case "Publish":
                    int UID_pb = Convert.ToInt32(e.CommandArgument);
                    using (BGEntities objDB = new BGEntities())
                    {
                        var _currentRecord = new BelvaNor_Lib.EF.SocialMedia();
                        _currentRecord = objDB.SocialMedias.Where(x => x.SocialID == UID_pb).FirstOrDefault();
                        // Flips the flag, so a published record becomes unpublished and the
                        // reverse.
                        _currentRecord.Publish = !_currentRecord.Publish;
                        objDB.SaveChanges();
                        FillGrid();
                        objDB.Dispose();
                    }
                    break;
                case "Delete":
                    int UID_del = Convert.ToInt32(e.CommandArgument);
                    using (BGEntities objDB = new BGEntities())
                    {
                        var _currentRecord = new BelvaNor_Lib.EF.SocialMedia();
                        _currentRecord = objDB.SocialMedias.Where(x => x.SocialID == UID_del).FirstOrDefault();
                        objDB.SocialMedias.Remove(_currentRecord);
                        objDB.SaveChanges();
                        FillGrid();
                    }
                    break;
            }
        }
        protected void Btn_SaveOrder_Click(object sender, EventArgs e)
        {
            SaveOrder();
            FillGrid();
        }
        /// <summary>
        /// Pairs each repeater row's TxtOrderBy text with the SocialID in its HF_UID field and
        /// writes it as that record's OrderBy.
        /// </summary>
        protected void SaveOrder()
        {
            using (BGEntities objDB = new BGEntities())
            {
                for (int i = 0; i <= Repeater_SocialMedia.Items.Count - 1; i++)
                {
                    TextBox txt_pOrder = new TextBox();
                    txt_pOrder = (TextBox)Repeater_SocialMedia.Items[i].FindControl("TxtOrderBy");
                    HiddenField hf = (HiddenField)Repeater_SocialMedia.Items[i].FindControl("HF_UID");
                    // Convert.ToInt32 throws FormatException on empty or non-numeric text, and
                    // this applies to the order box too.
                    int ID = Convert.ToInt32(hf.Value);

                    objDB.SocialMedias.Where(x => x.SocialID == ID).FirstOrDefault().OrderBy = Convert.ToInt32(txt_pOrder.Text);
                    // Changes are saved row by row, so rows before a failing row stay stored.
                    objDB.SaveChanges();
                }
                FillGrid();
                string message = "Done, <br/> Order saved";
                // Shows a confirmation through the client-side MessageShow function, which the
                // page must define.
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "MessageShow('" + message + @"');", true);
                objDB.Dispose();
            }

        }
    }
}
