/*
 * Gathers string constants for the keys of custom element properties, such as package path, server
 * name, storage type, protection level and version GUID, so every caller uses one spelling of each
 * key.
 */
namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// The names of custom elements properties
    /// </summary>
    public class CustomPropertyNames
    {
        #region Fields

        public const string PACKAGEPATHPROPERTYNAME = "PackagePath";
        public const string PACKAGESERVERNAMEPROPERTYNAME = "PackageServerName";
        /// <summary>
        /// Names the properties collection itself rather than a single property.
        /// </summary>
        public const string PROPERTIESCOLLECTIONNAME = "Properties";
        public const string PROTECTIONLEVEL = "ProtectionLevel";
        public const string STORAGETYPEPROPERTYNAME = "PackageStorageType";
        public const string VERSIONGUID = "VersionGUID";
        #endregion
    }
}
