using System.Collections.Generic;

namespace SelsaRen.Common.Licensing
{
    /// ------------------------------------------------------------------
    /// <summary>
    /// Defines the operations for managing license keys.
    /// </summary>
    /// ------------------------------------------------------------------
    internal interface ILicenseManager
    {
        /// <summary>
        /// The bool return is meant to report whether the key was accepted.
        /// </summary>
        bool AddLicense(string keyData);

        /// <summary>
        /// Both filters default to null, and a null filter is meant to mean no filtering on that
        /// field.
        /// </summary>
        List<LicenseInfo> GetAllLicenses(string productName = null, string productVersion = null);

        void Initialize(string licenseFilePath);

        /// <summary>
        /// Remove a license key
        /// </summary>
        /// <param name="key">license key</param>
        /// <returns>true if the key was removed</returns>
        bool Remove(string key);
    }
}
