/*
 * Shows the photos of one blog, chosen by the BlogID query value, and lets the admin delete a
 * photo or renumber the display order. FillPhotoBlog is the single binding path: the first
 * request, a delete and a saved order all end by calling it to rebind the repeater. Delete removes
 * the image file on disk and then the row. SaveOrder reads each repeater row's text box and label
 * back and writes the number to DisplayInOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.IO;


using System.Web.UI.WebControls;
using BelvaNor_Lib.EF;
namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogPhotoGallery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                FillPhotoBlog();
                // The BlogID is copied into the hidden field only on the first request; postbacks
                // keep whatever value the field already holds.
                Hf_Blog_ID.Value = Request.QueryString["BlogID"];
            }
        }
        protected void FillPhotoBlog()
        {
            if (!string.IsNullOrEmpty(Request.QueryString["BlogID"]))
            {
                int blog_id = Convert.ToInt32(Request.QueryString["BlogID"]);
                using (BGEntities dc = new BGEntities())
                {
                    // If no blog has that id, FirstOrDefault yields 0, so the photo filter then
                    // requires CategoryID 0 alongside the given BlogID.
                    int cat_id = dc.Blogs.Where(c => c.BlogUID == blog_id).Select(c => c.CategoryID).FirstOrDefault();
                    List<BlogPhoto> ListPhotos = dc.BlogPhotos.Where(x => x.BlogID == blog_id && x.CategoryID == cat_id).ToList();
                    RepeaterBlogPhotos.DataSource = ListPhotos;
                    RepeaterBlogPhotos.DataBind();
                }
            }
        }
        protected void RepeaterBlogPhotos_ItemCommand1(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                using (BGEntities dc = new BGEntities())
                {
                    int PhotoUID = Convert.ToInt32(e.CommandArgument);
                    BlogPhoto Photo = dc.BlogPhotos.Where(x => x.PhotoID == PhotoUID).FirstOrDefault();
                    // The path joins the mapped PhotoGalleryImages folder, a slash and the stored
                    // file name; the photo must exist, since its Image is read before any check.
                    string FilePath = Server.MapPath(Common.GeneralUtilities.AppSettings("PhotoGalleryImages")) + "/" + Photo.Image;
                    if (File.Exists(FilePath))
                        File.Delete(FilePath);
                    dc.BlogPhotos.Remove(Photo);
                    dc.SaveChanges();

                    FillPhotoBlog();
                }
            }
        }
        protected void Btn_SaveOrder_Click(object sender, EventArgs e)
        {
            SaveOrder();
            FillPhotoBlog();
        }
        protected void SaveOrder()
        {
            using (BGEntities dc = new BGEntities())
            {
                for (int i = 0; i <= RepeaterBlogPhotos.Items.Count - 1; i++)
                {
                    TextBox TxtDisplayInOrder = new TextBox();
                    Label lbl_ID = new Label();

                    // Each row must contain TxtOrderBy and LblUID; an empty or non-numeric order
                    // text makes Convert.ToInt32 throw, with earlier rows already saved by then.
                    TxtDisplayInOrder = (TextBox)RepeaterBlogPhotos.Items[i].FindControl("TxtOrderBy");
                    lbl_ID = (Label)RepeaterBlogPhotos.Items[i].FindControl("LblUID");
                    int PhotoID = Convert.ToInt32(lbl_ID.Text);
                    var Photo = dc.BlogPhotos.Where(x => x.PhotoID == PhotoID).FirstOrDefault();
                    Photo.DisplayInOrder = Convert.ToInt32(TxtDisplayInOrder.Text);
                    dc.SaveChanges();
                }
                string msg = "Done, <br/> Pages Order saved";
                // The message is handed to the client-side MessageShow function through a script
                // registered to run when the page loads.
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "MessageShow('" + msg + "');", true);
            }
        }
    }
}
