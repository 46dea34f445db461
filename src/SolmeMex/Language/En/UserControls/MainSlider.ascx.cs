/*
 * On every page load, including postbacks, reads all home slides from BGEntities, sorts them
 * ascending by SlideOrderBy, and binds them to the slider repeater.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Language.En.UserControls
{
    public class MainSlider : System.Web.UI.UserControl
    {
        protected Repeater Repeater_MainSlider;

        protected void Page_Load(object sender, EventArgs e)
        {
            GetSLideInformation();
        }

        protected void GetSLideInformation()
        {
            using (var context = new BelvaNor_Lib.EF.BGEntities())
            {
                // ToList runs the query once, and DataBind runs inside the using block, so binding
                // finishes before the context is disposed.
                List<BelvaNor_Lib.EF.HomeSlide> slides = context.HomeSlides.OrderBy(s => s.SlideOrderBy).ToList();
                Repeater_MainSlider.DataSource = slides;
                Repeater_MainSlider.DataBind();
            }
        }
    }
}
