/*
 * Holds one discount's name and brief for one language, linked by DiscountID and
 * DiscountLanguageID, with who added and last changed it and when.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class DiscountLanguage
    {
        public int DiscountID { get; set; }
        public int DiscountLanguageID { get; set; }
        public string DiscountName { get; set; }
        public string DiscountBrief { get; set; }
        public DateTime AddDate { get; set; }
        public int AddBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public int ModifiedBy { get; set; }
    }
}
