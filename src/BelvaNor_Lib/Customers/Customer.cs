/*
 * Nested enum naming role id 3 Customer.
 */
namespace BelvaNor_Lib.Customers
{
    public class Customer
    {
        public enum CustomerRoleEnum
        {
            Customer = 3
        }
    }
}
