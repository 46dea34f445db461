/*
 * Holds one blog category's texts, image file name, display order and who added or last changed it
 * and when, with no behaviour of its own.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class BlogCategory
    {
        public int ID { get; set; }
        public string CategoryName { get; set; }
        public string CategoryDescription { get; set; }
        public string HttpUrl { get; set; }
        /// <summary>
        /// Nullable bool, so this flag and isPublish can each be null as well as true or false.
        /// </summary>
        public bool? ShowInHomePage { get; set; }
        public bool? isPublish { get; set; }
        public string ImagesFileName { get; set; }
        public int DisplayOrder { get; set; }
        public DateTime AddDate { get; set; }
        public int AddedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public int ModifiedBy { get; set; }
    }
}
