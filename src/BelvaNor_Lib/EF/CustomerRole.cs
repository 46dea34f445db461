/*
 * Holds a role's integer Id, name and whether it is flagged as a system role.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class CustomerRole
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsSystemRole { get; set; }
    }
}
