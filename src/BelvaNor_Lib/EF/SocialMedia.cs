/*
 * Holds one social media link: name, URL, icon, publish flag, order, and who added and last
 * changed it and when.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class SocialMedia
    {
        public int SocialID { get; set; }
        public string SocialName { get; set; }
        public string SocialURL { get; set; }
        public string SocialIcon { get; set; }
        public bool Publish { get; set; }
        public int OrderBy { get; set; }
        public int AddedBy { get; set; }
        public DateTime DateAdded { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime DateModified { get; set; }
    }
}
