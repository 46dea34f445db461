/*
 * Holds authenticated and authorized flags together with the user's V_Customers row.
 */
using BelvaNor_Lib.EF;

namespace BelvaNor_Lib.Security
{
    public class UserFrontProfile
    {
        public bool IsAuthenticated { get; set; }
        public bool IsAuthorized { get; set; }
        public V_Customers UserEntity { get; set; }
    }
}
