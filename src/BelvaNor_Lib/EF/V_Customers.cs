/*
 * Holds a customer summary: id, username, first, last and full name, admin and active flags, the
 * change-password flag and an optional role id.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class V_Customers
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserFullName { get; set; }
        /// <summary>
        /// IsAdmin is nullable here though Customer.IsAdmin is not.
        /// </summary>
        public bool? IsAdmin { get; set; }
        public bool Active { get; set; }
        public bool ChangePassNextLogin { get; set; }
        public int? CustomerRole_Id { get; set; }
    }
}
