using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Package to load
    /// </summary>
    public class PackagesListItem
    {
        /// <summary>
        /// Credentials to access package
        /// </summary>
        public string PackagePassword { get; set; } = string.Empty;

        /// <summary>
        /// Path to the package
        /// </summary>
        public string PackagePath { get; set; } = string.Empty;

        /// <summary>
        /// Name of the server which contains the package
        /// </summary>
        public string ServerName { get; set; } = string.Empty;

        /// <summary>
        /// File name where working copy of the package is located in local file system
        /// </summary>
        public string TempLocalPath { get; set; } = string.Empty;

        #region Constructors

        /// <summary>
        /// Init constructor
        /// Stores only link to the package source
        /// </summary>
        /// <param name="storageType">Source type</param>
        public PackagesListItem(StorageType storageType)
        {
            // Every other constructor chains to this one. The string properties keep their
            // empty-string initialisers unless a later constructor sets them.
            StorageType = storageType;
        }

        /// <summary>
        /// Constructor
        /// Stores path to local file system path
        /// </summary>
        /// <param name="storageType">Source type</param>
        /// <param name="packagePath">Path to the source file or server object</param>
        public PackagesListItem(StorageType storageType, string packagePath)
            : this(storageType)
        {
            // The path is stored as given; no check is made here.
            PackagePath = packagePath;
        }

        /// <summary>
        /// Constructor
        /// Stores path to remote file system path or server object
        /// </summary>
        /// <param name="storageType">Source type</param>
        /// <param name="serverName">Name of the server which contains source location</param>
        /// <param name="packagePath">Path to the source file or server object</param>
        public PackagesListItem(StorageType storageType, string serverName, string packagePath)
            : this(storageType, packagePath)
        {
            // The server name is not validated here. It may be empty for local file sources.
            ServerName = serverName;
        }

        /// <summary>
        /// Constructor
        /// Stores path to remote file system path or server object
        /// </summary>
        /// <param name="storageType">Source type</param>
        /// <param name="serverName">Name of the server which contains source location</param>
        /// <param name="packagePath">Path to the source file or server object</param>
        /// <param name="packagePassword">Credentials to access package</param>
        public PackagesListItem(StorageType storageType, string serverName, string packagePath, string packagePassword)
            : this(storageType, serverName, packagePath)
        {
            // The password is stored as plain text on the item and can be read through the public
            // property.
            PackagePassword = packagePassword;
        }

        #endregion

        /// <summary>
        /// Indicates is package loaded
        /// </summary>
        public bool Loaded { get; set; }

        /// <summary>
        /// Package Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Stored package format version
        /// </summary>
        public PackageFormatVersionType PackageFormatVersion { get; set; }

        /// <summary>
        /// Stored package GUID
        /// </summary>
        public string PackageGUID { get; set; }

        /// <summary>
        /// Package content
        /// </summary>
        public PackageVersion PackageVersion { get; set; }

        /// <summary>
        /// Package protection level
        /// </summary>
        public PackageProtection Protection { get; set; }

        /// <summary>
        /// Source type
        /// </summary>
        public StorageType StorageType { get; set; }

        /// <summary>
        /// Version GUID
        /// </summary>
        public string VersionGUID { get; set; }

        /// <summary>
        /// Indicate the credentials mistake
        /// </summary>
        public bool WrongPassword { get; set; }

        /// <summary>
        /// Maps the SSIS engine version to the stored package format. Any version not listed here,
        /// including a newer one, gives WrongVersion and not an exception, so callers must test for
        /// that value.
        /// </summary>
        internal static PackageFormatVersionType GetPackageFormatVersion(SsisVersion ssisVersion)
        {
            switch (ssisVersion)
            {
                case SsisVersion.MsSql2005:
                {
                    return PackageFormatVersionType.Ssis2005;
                }
                case SsisVersion.MsSql2008:
                {
                    return PackageFormatVersionType.Ssis2008;
                }
                case SsisVersion.MsSql2012:
                {
                    return PackageFormatVersionType.Ssis2012;
                }
                case SsisVersion.MsSql2014:
                {
                    return PackageFormatVersionType.Ssis2014;
                }
                case SsisVersion.MsSql2016:
                {
                    return PackageFormatVersionType.Ssis2016;
                }
                case SsisVersion.MsSql2017:
                {
                    return PackageFormatVersionType.Ssis2017;
                }
                case SsisVersion.MsSql2019:
                {
                    return PackageFormatVersionType.Ssis2019;
                }
                // When a new SsisVersion is added, it needs a case here, or it will be reported as
                // WrongVersion.
                default:
                {
                    return PackageFormatVersionType.WrongVersion;
                }
            }
        }
    }

    /// <summary>
    /// Collection of objests to load
    /// </summary>
    public class PackagesListItemList : List<PackagesListItem>
    {
    }
}
