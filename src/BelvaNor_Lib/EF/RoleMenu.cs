/*
 * Links a role id to a menu id, with who created the link and when.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class RoleMenu
    {
        public int RoleUID { get; set; }
        public int MenuUID { get; set; }
        public int CreatedBy { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
