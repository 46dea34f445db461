/*
 * Checks back-office logins and builds a UserProfile from the V_Customers view. Login and
 * Login_Username trim and lower-case the name, then call Load. Load sets IsAuthorized only when
 * the user's role is set and is not a storefront role. Login then sets IsAuthenticated by
 * comparing the stored password with EncryptPassword applied to the name, the given password and
 * the stored salt. Each call opens its own BGEntities context and disposes it before returning.
 */
using System.Linq;
using BelvaNor_Lib.EF;

namespace BelvaNor_Lib.Security
{
    public static class UserProfileManager
    {
        /// <summary>Roles 3 (customers and guests) and 4 belong to the storefront, not to the back office.</summary>
        static readonly int[] FrontRoles = { 3, 4 };

        public static string EncryptPassword(string userName, string password, string salt)
        {
            // The name is lower-cased but not trimmed, and the parts are joined with '+'. For
            // example, "Bob", "pw" and "s" encrypt "bob+pw+s". Login passes the already normalized
            // name so the result matches the stored value.
            return global::Common.Encryption.Encrypt(userName.ToLower() + "+" + password + "+" + salt);
        }

        public static string GetSecurityStamp(string userName)
        {
            // Gives the user's PasswordSalt, or null when no user matches.
            string name = userName.ToLower().Trim();
            using (var db = new BGEntities())
                return db.Customers.Where(c => c.Username.ToLower() == name).Select(c => c.PasswordSalt).FirstOrDefault();
        }

        /// <summary>null for an unknown user; otherwise the profile, authenticated when the password matches.</summary>
        public static UserProfile Login(string userName, string password)
        {
            string name = userName.ToLower().Trim();
            using (var db = new BGEntities())
            {
                var customer = db.Customers.Where(c => c.Username.ToLower() == name).Select(c => new { c.Password, c.PasswordSalt }).FirstOrDefault();
                if (customer == null) return null;
                var profile = Load(db, name);
                // A null salt counts as empty. A wrong password still returns the profile, with
                // IsAuthenticated false, so callers must check the flag and not just test for
                // null.
                profile.IsAuthenticated = customer.Password == EncryptPassword(name, password, customer.PasswordSalt ?? "");
                return profile;
            }
        }

        /// <summary>The profile of a user already logged in (the Login_EEC cookie); null for an unknown user.</summary>
        public static UserProfile Login_Username(string userName)
        {
            using (var db = new BGEntities())
            {
                var profile = Load(db, userName.ToLower().Trim());
                // No password is checked here; every known name comes back authenticated.
                if (profile != null) profile.IsAuthenticated = true;
                return profile;
            }
        }

        static UserProfile Load(BGEntities db, string name)
        {
            var user = db.V_Customers.Where(c => c.Username.ToLower() == name).FirstOrDefault();
            if (user == null) return null;
            // For example, role 1 is authorized, while role 3, role 4 or a null role is not.
            return new UserProfile
            {
                UserEntity = user,
                IsAuthorized = user.CustomerRole_Id != null && !FrontRoles.Contains(user.CustomerRole_Id.Value)
            };
        }
    }
}
