/*
 * Supplies one MSAL token cache, created on the first GetUserCache call and then shared by every
 * AuthenticationService instance in the process. The cache is given before- and after-access
 * callbacks whose bodies are empty, so this code writes nothing to disk.
 */
using Microsoft.Identity.Client;
using System.Reflection;

namespace RaldaDor.AADB2C.Helpers
{
    public class TokenCacheHelper
    {
        private static readonly string _cacheFilePath = Assembly.GetExecutingAssembly().Location + "msalcache.txt";
        private static readonly object _fileLock = new object();
        private static TokenCache _userTokenCache;

        private static void BeforeAccessNotification(TokenCacheNotificationArgs args)
        {
        }

        private static void AfterAccessNotification(TokenCacheNotificationArgs args)
        {
        }

        public static TokenCache GetUserCache() 
        {
            if (_userTokenCache == null)
            {
                _userTokenCache = new TokenCache();
                _userTokenCache.SetBeforeAccess(BeforeAccessNotification);
                _userTokenCache.SetAfterAccess(AfterAccessNotification);
            }
            return _userTokenCache;
        }
    }
}
