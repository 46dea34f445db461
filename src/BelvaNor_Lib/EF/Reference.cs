/*
 * Holds one named entry in a reference group for a language, with its display order.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Reference
    {
        public int Id { get; set; }
        public int ReferenceGroupId { get; set; }
        public int LangId { get; set; }
        public string Name { get; set; }
        public int DisplayOrder { get; set; }
    }
}
