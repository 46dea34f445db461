/*
 * Holds one video entry: its blog and category ids, title, brief, embed string, visibility flags
 * and a language id.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class BlogVideo
    {
        public int VideoUID { get; set; }
        public int BlogID { get; set; }
        public int CategoryID { get; set; }
        public string Title { get; set; }
        public string Brief { get; set; }
        public string Embed { get; set; }
        public bool IsVisible { get; set; }
        public bool ShowInHome { get; set; }
        public int LangID { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime update_date { get; set; }
    }
}
