/*
 * Holds a recent blog entry's id, name, brief, thumbnail image and date added.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class V_RecentBlog
    {
        public int BlogUID { get; set; }
        public string name { get; set; }
        public string Brief { get; set; }
        public string imageThumb { get; set; }
        public DateTime AddDate { get; set; }
    }
}
