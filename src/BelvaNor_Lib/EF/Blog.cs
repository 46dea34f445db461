/*
 * Entity for a blog post row keyed by BlogUID; BGEntities maps its required Customer navigation
 * through UserID.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Blog
    {
        public int BlogUID { get; set; }
        public string name { get; set; }
        public string Brief { get; set; }
        public string Details { get; set; }
        public int CategoryID { get; set; }
        /// <summary>
        /// LangID and CategoryID are plain ids with no navigation mapped for them.
        /// </summary>
        public int LangID { get; set; }
        public int CurrencyID { get; set; }
        /// <summary>
        /// Nullable, so a post may have no view count stored.
        /// </summary>
        public int? NoViews { get; set; }
        public bool isPublished { get; set; }
        public bool ShowInHomePage { get; set; }
        public string image { get; set; }
        public string imageThumb { get; set; }
        public int UserID { get; set; }
        public DateTime AddDate { get; set; }
        public DateTime ModifiedDate { get; set; }

        public virtual Customer Customer { get; set; }
    }
}
