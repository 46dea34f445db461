namespace BelvaNor_Lib.Security
{
    public static class UserFrontProfileManager
    {
        /// <summary>null for an unknown user; otherwise the customer, authenticated and authorized when the password matches.</summary>
        public static UserFrontProfile Login(string userName, string password)
        {
            var profile = UserProfileManager.Login(userName, password);
            if (profile == null) return null;
            // IsAuthorized copies IsAuthenticated, so a customer is authorized exactly when the
            // password matches.
            return new UserFrontProfile { UserEntity = profile.UserEntity, IsAuthenticated = profile.IsAuthenticated, IsAuthorized = profile.IsAuthenticated };
        }
    }
}
