using System.Reflection;
using SelsaRen.Common.SsisLoader.Helpers;
using SelsaRen.Common.SsisLoader.SILibLoader;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// SSIS Package representation in UI list
    /// </summary>
    public class SsisPackagesListItem : PackagesListItem
    {
        private const string VERSION_GUID_END = "</DTS:Property>";
        private const string VERSION_GUID_START = "<DTS:Property DTS:Name=\"VersionGUID\">";
        private SsisVersion version;


        /// <summary>
        /// Constructor
        /// </summary>
        public SsisPackagesListItem(StorageType storageType, string packagePath) : base(storageType, packagePath)
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public SsisPackagesListItem(StorageType storageType, string packagePath, object package, string packagePassword, SsisVersion version) : base(storageType, string.Empty, packagePath, packagePassword)
        {
            Package = package;
            this.version = version;
        }

        public object Package { get; private set; }
        public string Source { get { return GetSource(); } }
        /// <summary>
        /// The protection level is read by name from the runtime-loaded type and mapped by its
        /// string form. A null property value throws here.
        /// </summary>
        public PackageProtection GetProtectionLevel(System.Type packageType, object packageObject)
        {
            return
                PackageProtectionHelper.GetPackageProtectionLevel(
                    SsisLibraryManager.GetPropertyValue(packageType, packageObject, "ProtectionLevel").ToString());
        }

        public void SetPackage(object inPackage, SsisVersion inVersion)
        {
            Package = inPackage;
            version = inVersion;
        }

        /// <summary>
        /// The library instance for the given version supplies the package type. Name, PackageGUID
        /// and VersionGUID are each null when the package property is null.
        /// </summary>
        public void SetPackageBaseData(SsisVersion version)
        {
            Name = GetName(SsisLibraryManager.GetInstance(version).PackageType, Package);
            PackageGUID = GetId(SsisLibraryManager.GetInstance(version).PackageType, Package);
            VersionGUID = GetVersionId(SsisLibraryManager.GetInstance(version).PackageType, Package);
        }

        /// <summary>
        /// Returns a string that represents the current object
        /// </summary>
        /// <returns>A string that represents the current object</returns>
        public override string ToString()
        {
            // This uses the version stored on the item, so it depends on SetPackage or the full
            // constructor having set it.
            object nameObject = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(version).PackageType, Package, "Name" ); 
            if(nameObject == null)
            {
                return "<null>";
            }
            return nameObject.ToString();
        }

        /// <summary>
        /// Get SSIS package's id form an SSIS Package instance
        /// </summary>
        /// <param name="packageType">The type of the SSIS package</param>
        /// <param name="packageObject">The SSIS package instance</param>
        /// <returns>SSIS package's id</returns>
        private string GetId(System.Type packageType, object packageObject)
        {
            object id = SsisLibraryManager.GetPropertyValue(packageType, packageObject, "ID" );
            if (id == null)
            {
                return null;
            }
            return id.ToString();
        }

        /// <summary>
        /// Get SSIS package's name form an SSIS Package instance
        /// </summary>
        /// <param name="packageType">The type of the SSIS package</param>
        /// <param name="packageObject">The SSIS package instance</param>
        /// <returns>SSIS package's name</returns>
        private string GetName(System.Type packageType, object packageObject)
        {
            object name = SsisLibraryManager.GetPropertyValue(packageType, packageObject, "Name");
            if (name == null)
            {
                return null;
            }
            return name.ToString();
        }

        /// <summary>
        /// Get xml source of the SSIS package
        /// </summary>
        /// <returns>SSIS package's xml source</returns>
        private string GetSource()
        {
            // With no package or no known version there is no library type to call, so no source
            // is produced.
            if (Package == null || version == SsisVersion.Incorrect)
            {
                return null;
            }
            System.Type packageType = SsisLibraryManager.GetInstance(version).PackageType;
            object initialProtectionLevel = SsisLibraryManager.GetPropertyValue(packageType, Package, "ProtectionLevel");
            // Protection level 0 is set before saving so that SaveToXML writes the source with no
            // protection. The original value is read first so it can be put back.
            SsisLibraryManager.SetPropertyValue(packageType, Package, "ProtectionLevel", 0);
            string source;
            try
            {
                object[] parameters = new object[2];
                // This starts as an empty string so the by-reference argument has a value of the
                // expected string type.
                parameters[0] = string.Empty;
                ParameterModifier[] parameterModifiers = new ParameterModifier[1];
                // SaveToXML takes two parameters. The first is marked by reference so that the XML
                // it writes out comes back in parameters[0].
                parameterModifiers[0] = new ParameterModifier(2);
                parameterModifiers[0][0] = true;
                SsisLibraryManager.CallMethod(packageType, Package, "SaveToXML", parameters, parameterModifiers);
                source = parameters[0] as string;
            }
            finally
            {
                // This runs in finally so the package gets its original protection level back even
                // when SaveToXML throws. Otherwise the package would stay unprotected.
                SsisLibraryManager.SetPropertyValue(packageType, Package, "ProtectionLevel", initialProtectionLevel);
            }
            // An empty or null result is returned as it is, with no VersionGUID rewrite.
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }
            int startPosition = source.IndexOf(VERSION_GUID_START, System.StringComparison.Ordinal);
            // If the property tags are missing, the source is returned unchanged instead of
            // failing.
            if (startPosition < 0)
            {
                return source;
            }
            startPosition = startPosition + VERSION_GUID_START.Length;
            // The search begins after the start tag so that only the closing tag of this property
            // is found.
            int endPosition = source.IndexOf(VERSION_GUID_END, startPosition, System.StringComparison.Ordinal);
            if (endPosition < 0)
            {
                return source;
            }
            // Only the text between the first VersionGUID start tag and the closing tag after it
            // is swapped for this item's VersionGUID. For example, a 38-character value found at
            // offset 500 plus the tag length is removed and the list's value is inserted there. A
            // null VersionGUID inserts nothing and leaves the property empty.
            return source.Remove(startPosition, endPosition - startPosition).Insert(startPosition, VersionGUID ?? string.Empty); 
        }

        /// <summary>
        /// Get SSIS package's version id form an SSIS Package instance
        /// </summary>
        /// <param name="packageType">The type of the SSIS package</param>
        /// <param name="packageObject">The SSIS package instance</param>
        /// <returns>SSIS package's version id</returns>
        private string GetVersionId(System.Type packageType, object packageObject)
        {
            object versionId = SsisLibraryManager.GetPropertyValue(packageType, packageObject, "VersionGUID");
            if (versionId == null)
            {
                return null;
            }
            return versionId.ToString();
        }
    }
}
