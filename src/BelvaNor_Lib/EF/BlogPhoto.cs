/*
 * Holds one photo tied to a blog entry and a category by integer ids, with its texts, image,
 * publish flag and display position.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class BlogPhoto
    {
        public int PhotoID { get; set; }
        public int BlogID { get; set; }
        public int CategoryID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public bool? isPublish { get; set; }
        public int DisplayInOrder { get; set; }
    }
}
