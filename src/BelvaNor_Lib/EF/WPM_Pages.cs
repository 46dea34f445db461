/*
 * Holds one content page: optional parent id, language id, name and titles, content, meta texts,
 * URL, image, target, SEO change-frequency and priority strings, menu number and order, status
 * flags, a set of Enable flags, and who added and last changed it and when.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class WPM_Pages
    {
        public int Wpm_PageUID { get; set; }
        /// <summary>
        /// Nullable, so a page may have no parent.
        /// </summary>
        public int? Wpm_ParentID { get; set; }
        public int LangID { get; set; }
        public string Wpm_PageName { get; set; }
        public string Wpm_PageTitle { get; set; }
        public string Wpm_PageTitleInMenu { get; set; }
        public string Wpm_Content { get; set; }
        public string Wpm_MetaKeywords { get; set; }
        public string Wpm_MetaDescription { get; set; }
        public string Wpm_HttpURL { get; set; }
        public string Wpm_ImageURL { get; set; }
        public string Wpm_PageTarget { get; set; }
        /// <summary>
        /// Both SEO fields are stored as strings, so any value format is accepted here.
        /// </summary>
        public string Wpm_Seo_ChangeFreq { get; set; }
        public string Wpm_Seo_Priority { get; set; }
        public int Wpm_MenuNo { get; set; }
        public int Wpm_DisplayOrder { get; set; }
        public bool Wpm_IsMenuItem { get; set; }
        public bool Wpm_IsActive { get; set; }
        public bool Wpm_IsDeleted { get; set; }
        public bool Wpm_Publish { get; set; }
        /// <summary>
        /// Each Enable flag is a non-nullable bool, so an unset one reads as false.
        /// </summary>
        public bool Wpm_EnableSub { get; set; }
        public bool Wpm_EnableDelete { get; set; }
        public bool Wpm_EnableEdit { get; set; }
        public bool Wpm_EnableEditInfo { get; set; }
        public bool Wpm_EnablePreview { get; set; }
        public bool Wpm_EnableChangeTemplate { get; set; }
        public int AddedBy { get; set; }
        public DateTime DateAdded { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime DateModified { get; set; }
    }
}
