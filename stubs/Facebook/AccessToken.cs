// Stand-in for the Facebook SDK's access token: the local account's, set by FB's log in.
namespace Facebook.Unity
{
    public class AccessToken
    {
        public AccessToken(string userId, string tokenString)
        {
            UserId = userId;
            TokenString = tokenString;
        }

        /// <summary>The token of the account logged in, or null when logged out.</summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }
        public string TokenString { get; private set; }
    }
}
