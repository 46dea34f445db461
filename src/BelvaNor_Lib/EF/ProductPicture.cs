/*
 * Holds one product photo: product id, file name, title, URL, order, a type id, publish and home
 * flags, and who added and last changed it and when.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class ProductPicture
    {
        public int PhotoID { get; set; }
        public int ProductID { get; set; }
        public string PhotoName { get; set; }
        public string PhotoTitle { get; set; }
        public string PhotoURL { get; set; }
        public int PhotoOrderBy { get; set; }
        public int PhotoTypeID { get; set; }
        /// <summary>
        /// Publish is nullable while ShowInHome is not.
        /// </summary>
        public bool? Publish { get; set; }
        public bool ShowInHome { get; set; }
        public int AddedBy { get; set; }
        public DateTime DateAdded { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime DateModified { get; set; }
    }
}
