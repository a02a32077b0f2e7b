/*
 * Holds the update server's answer for one product: a lowercased, space-free key plus the newest
 * full release and patch, either of which may be null when none exists.
 */
using System;

namespace SelsaRen.Updater
{
    [Serializable]
    public class UpdateInfo
    {
        #region FIELDS

        public string Key { get; set; }
        public ReleaseInfo Patch { get; set; }
        public ReleaseInfo Release { get; set; }

        #endregion

        #region "METHODS"

        public UpdateInfo(string productName)
        {
            Key = GenerateKey(productName);
        }

        public static string GenerateKey(string productName)
        {
            return productName.Replace(" ", "").ToLower();
        }

        private UpdateInfo()
        {
        }

        #endregion
    }
}
