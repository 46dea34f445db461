namespace BelvaNor_Lib.Security
{
    public static class UserFrontProfileManager
    {
        /// <summary>null for an unknown user; otherwise the customer, authenticated and authorized when the password matches.</summary>
        public static UserFrontProfile Login(string userName, string password)
        {
            var admin = UserProfileManager.Login(userName, password);
            if (admin == null) return null;
            return new UserFrontProfile { UserEntity = admin.UserEntity, IsAuthenticated = admin.IsAuthenticated, IsAuthorized = admin.IsAuthenticated };
        }
    }
}
