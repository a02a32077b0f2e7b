using System;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Identity.Client;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common
{
    /// <summary>
    /// Keeps the sign-in token cache of the current user in a file of the application data
    /// folder, protected for that user, so a later sign-in can be silent.
    /// </summary>
    public static class TokenCacheHelper
    {
        private static readonly object s_fileLock = new object();

        private static string CacheFilePath => Path.Combine(ProductInfo.Instance.ApplicationAppDataFolder, "TokenCache.bin");

        public static void EnableSerialization(ITokenCache tokenCache)
        {
            tokenCache.SetBeforeAccess(BeforeAccessNotification);
            tokenCache.SetAfterAccess(AfterAccessNotification);
        }

        private static void BeforeAccessNotification(TokenCacheNotificationArgs args)
        {
            lock (s_fileLock)
            {
                try
                {
                    byte[] data = File.Exists(CacheFilePath)
                        ? ProtectedData.Unprotect(File.ReadAllBytes(CacheFilePath), null, DataProtectionScope.CurrentUser)
                        : null;
                    args.TokenCache.DeserializeMsalV3(data);
                }
                catch (Exception ex)
                {
                    // An unreadable cache only costs a new sign-in.
                    Logger.Exception(ex);
                }
            }
        }

        private static void AfterAccessNotification(TokenCacheNotificationArgs args)
        {
            if (!args.HasStateChanged)
            {
                return;
            }

            lock (s_fileLock)
            {
                try
                {
                    File.WriteAllBytes(CacheFilePath, ProtectedData.Protect(args.TokenCache.SerializeMsalV3(), null, DataProtectionScope.CurrentUser));
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }
        }
    }
}
