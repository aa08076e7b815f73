// Stand-in for the Facebook SDK (Facebook.Unity): the access token of the logged-in player.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken;

        public string UserId;
        public IEnumerable<string> Permissions;

        public AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = permissions;
        }
    }

    public static class AccessTokenExtensions
    {
        public static string ToCommaSeparateList(this IEnumerable<string> list)
        {
            return string.Join(",", list);
        }
    }
}
