/*
 * Holds one home-page slide: its texts, button title, link, photo file name, a category number,
 * display order and language id.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class HomeSlide
    {
        public int SlideUID { get; set; }
        public string SlideTitle { get; set; }
        public string SlideSubTitle { get; set; }
        public string SlideDescription { get; set; }
        public string SlideButtonTitle { get; set; }
        public string SlideURL { get; set; }
        public string SlidePhotoName { get; set; }
        public int SlideCategoryNo { get; set; }
        /// <summary>
        /// Non-nullable, so an unset order is 0.
        /// </summary>
        public int SlideOrderBy { get; set; }
        public int LangID { get; set; }
    }
}
