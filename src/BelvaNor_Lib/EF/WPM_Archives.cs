/*
 * Holds archived content for a page id, with the date it was stored.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class WPM_Archives
    {
        public int Id { get; set; }
        public int Wpm_PageID { get; set; }
        public string ArchivesContent { get; set; }
        public DateTime ArchivesDate { get; set; }
    }
}
