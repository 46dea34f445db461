/*
 * Lists the home slides for one language and one slider slot, both chosen by drop-downs, and lets
 * the admin delete slides or save a new display order. Page_Load fills the language list before
 * calling FillSlides, because FillSlides filters on both drop-down values. Changing the slot also
 * refreshes the hidden size fields and the sample image. Every change reloads the repeater from
 * the database through FillSlides.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins.Modules.HomeSlides
{
public class HomeSlidesList : System.Web.UI.Page
{
    protected DropDownList ddlLanguage;
    protected DropDownList ddlSliderNo;
    protected LinkButton Btn_SaveOrder;
    protected Repeater Repeater_HomeSlides;
    protected System.Web.UI.WebControls.Image Image_Sample;
    protected HiddenField hf_w;
    protected HiddenField hf_h;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            FillLanguageDdl();
            fillSize();
            FillSlides();
			// The sample picture path follows the slot number; for example, slot 2 gives
			// /Images/SlideNo2.jpg.
			Image_Sample.ImageUrl = "/Images/SlideNo" + ddlSliderNo.SelectedValue + ".jpg";
        }
    }
    private void FillLanguageDdl()
    {
        using (BGEntities DbContext = new BGEntities())
        {
            ddlLanguage.DataSource = DbContext.Languages.Where(x => x.Published == true).ToList();
            ddlLanguage.DataTextField = "Name";
            ddlLanguage.DataValueField = "LangUID";
            ddlLanguage.DataBind();
            // Preselects the language named by the DefaultLang app setting; a value that is not
            // among the bound published languages makes the SelectedValue setter throw.
            ddlLanguage.SelectedValue = Common.GeneralUtilities.AppSettings("DefaultLang");
            DbContext.Dispose();
        }

    }

    private void FillSlides()
    {
        using(BGEntities DbContext = new BGEntities())
        {
        int Slider_No = Convert.ToInt32(ddlSliderNo.SelectedValue);
        int ddl_Lang = Convert.ToInt32(ddlLanguage.SelectedValue);

        // Sorted by SlideOrderBy so the repeater shows the saved order; slides that share an order
        // value have no fixed order among themselves.
        List<HomeSlide> list = DbContext.HomeSlides.Where(s => s.LangID == ddl_Lang && s.SlideCategoryNo == Slider_No).OrderBy(s => s.SlideOrderBy).ToList();
        Repeater_HomeSlides.DataSource = list;
        Repeater_HomeSlides.DataBind();
        DbContext.Dispose();
        }
    }

    protected void ddlLanguage_SelectedIndexChanged(object sender, EventArgs e)
    {
        FillSlides();
    }

    protected void ddlSliderNo_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillSize();
        FillSlides();
		Image_Sample.ImageUrl = "/Images/SlideNo" + ddlSliderNo.SelectedValue + ".jpg";
    }

    /// <summary>
    /// Puts the width and height for the chosen slot into hf_w and hf_h; any other slot value
    /// leaves the previous values in place.
    /// </summary>
    private void fillSize()
    {
        switch (ddlSliderNo.SelectedValue)
        {
            case "1":
                hf_w.Value = "375";
                hf_h.Value = "197";
                break;
            case "2":
                hf_w.Value = "310";
                hf_h.Value = "253";
                break;
            case "3":
                hf_w.Value = "700";
                hf_h.Value = "367";
                break;
			case "4":
                hf_w.Value = "770";
                hf_h.Value = "393";
                break;
        }
    }
    protected void Repeater_HomeSlides_ItemCommand1(object source, RepeaterCommandEventArgs e)
    {
        if (e.CommandName == "Delete")
        {
            using (BGEntities DbContext = new BGEntities())
            {
                int SlideUID = Convert.ToInt32(e.CommandArgument);
                HomeSlide sdelete = DbContext.HomeSlides.Where(x => x.SlideUID == SlideUID).FirstOrDefault();
                if (sdelete == null)
                {
                    FillSlides();
                    return;
                }
                // The image file is removed before the row, and a missing file is skipped, so the
                // row is still deleted.
                string imgpath = Server.MapPath(Common.GeneralUtilities.AppSettings("HomeSliderMain")) + "/" + sdelete.SlidePhotoName;
                if (System.IO.File.Exists(imgpath))
                {
                    System.IO.File.Delete(imgpath);

                }
                DbContext.HomeSlides.Remove(sdelete);
                DbContext.SaveChanges();
                FillSlides();
                DbContext.Dispose();
            }
        }
    }
    protected void Btn_SaveOrder_Click1(object sender, EventArgs e)
    {
        using (BGEntities DbContext = new BGEntities())
        {
            DbContext.Database.CommandTimeout = 120;
            for (int i = 0; i <= Repeater_HomeSlides.Items.Count - 1; i++)
            {

                TextBox TxtOrderBy = new TextBox();

                // Each row's TextBox carries the slide's SlideUID in its TabIndex, which is how
                // the row is matched to its record.
                TxtOrderBy = (TextBox)Repeater_HomeSlides.Items[i].FindControl("TxtOrderBy");
                HomeSlide slide = DbContext.HomeSlides.Where(a => a.SlideUID == TxtOrderBy.TabIndex).FirstOrDefault();
                // Each row is saved on its own, so a non-numeric order value throws after the
                // earlier rows have already been stored.
                slide.SlideOrderBy = Convert.ToInt32(TxtOrderBy.Text);
                DbContext.SaveChanges();
            }
            FillSlides();



        }
    }
}
}
