/*
 * Holds one customer account: login fields, personal details, a brand id, status flags and UTC
 * activity times, with role links kept in Customer_CustomerRole_Mapping.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Customer
    {
        public Customer()
        {
            // Starts the role-link collection empty so a new Customer can be given roles without
            // first creating the set.
            this.Customer_CustomerRole_Mapping = new HashSet<Customer_CustomerRole_Mapping>();
        }

        public int Id { get; set; }
        public Guid CustomerGuid { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string PasswordSalt { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Gender and DateOfBirth are nullable, so either may be left unknown.
        /// </summary>
        public int? Gender { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public int BrandID { get; set; }
        public bool Active { get; set; }
        public bool Deleted { get; set; }
        public bool IsAdmin { get; set; }
        /// <summary>
        /// Unlike the other flags, IsGuest is nullable and can be null as well as true or false.
        /// </summary>
        public bool? IsGuest { get; set; }
        public bool IsSystemAccount { get; set; }
        public bool ChangePassNextLogin { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime LastLoginDateUtc { get; set; }
        public DateTime LastActivityDateUtc { get; set; }

        public virtual ICollection<Customer_CustomerRole_Mapping> Customer_CustomerRole_Mapping { get; set; }
    }
}
