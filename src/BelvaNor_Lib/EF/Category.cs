/*
 * Holds one catalogue category: its parent id, images, visibility and menu flags, ordering and UTC
 * timestamps, with translated texts in CategoryLanguages.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Category
    {
        public Category()
        {
            // Starts empty so the translations collection is not null on a freshly built Category.
            this.CategoryLanguages = new HashSet<CategoryLanguage>();
        }

        public int Id { get; set; }
        /// <summary>
        /// Non-nullable int, so every category carries a parent number; an unset one defaults to 0.
        /// </summary>
        public int ParentCategoryId { get; set; }
        public string MainImage { get; set; }
        public string BannerImage { get; set; }
        public bool IncludeInTopMenu { get; set; }
        public bool Published { get; set; }
        public bool ShowOnHomePage { get; set; }
        public bool Deleted { get; set; }
        public int DisplayOrder { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public bool IsSystemCategory { get; set; }

        public virtual ICollection<CategoryLanguage> CategoryLanguages { get; set; }
    }
}
