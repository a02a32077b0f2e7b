/*
 * Turns a list of package file paths into package entries and loads them through the SSIS runtime
 * of the connection's version. LoadPackagesList only wraps each stored path.
 * LoadPackagesInformation first parses each file's XML header with LoadAdditionalProperties to
 * fill protection level, name, IDs and format version, then drops duplicates. LoadPackage uses
 * those header values to reject unsupported formats before calling the runtime, and skips
 * base-data setup when the header already gave a VersionGUID. Load failures are wrapped and routed
 * through an optional ILoadBreakProvider.
 */
using SelsaRen.Common.SsisLoader.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace SelsaRen.Common.SsisLoader.Connections
{
    /// <summary>
    /// Read data from files (in file system or from SSIS DB)
    /// </summary>
    public class SsisFileReaderConnection : Connection
    {
        #region Members

        /// <summary>
        /// List of files that are validated and allowed for porcessing 
        /// </summary>
        protected List<string> m_fileNames;

        #endregion

        #region Construct

        /// <summary>
        /// Build <see cref="SsisFileReaderConnection"/>
        /// </summary>
        public SsisFileReaderConnection()
        {
            // Initialize internal list
            m_fileNames = new List<string>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validate passed file
        /// </summary>
        /// <param name="name">Full path to file</param>
        /// <returns>FileValidationResult</returns>
        public FileValidationResult ValidateFile(string name)
        {
            // Check if file have extensions
            string extensions = Path.GetExtension(name);

            // Path.GetExtension yields null only for a null path; a name with no extension returns
            // an empty string, which falls through to IncorectFileExtensions.
            if (extensions == null)
            {
                return FileValidationResult.MissingExtensions;
            }

            // Equals is ordinal and case-sensitive, so "pkg.dtsx" is Valid while "PKG.DTSX" ends
            // as IncorectFileExtensions.
            if (extensions.Equals(SsisFileExtensions.DTSX))
            {
                return FileValidationResult.Valid;
            }

            // Project deployment archives are not rejected; they get their own result,
            // RequireUnzipping, instead of Valid.
            if (extensions.Equals(SsisFileExtensions.ISPAC))
            {
                return FileValidationResult.RequireUnzipping;
            }

            return FileValidationResult.IncorectFileExtensions;
        }      

        #endregion

        #region Protected methods

        /// <summary>
        /// Return data-source name
        /// </summary>
        /// <returns></returns>
        internal override string GetDataSource()
        {
            // Reports no data source here; overrides such as the file system connection supply a
            // name, and since the calls below are virtual, the wrapped exceptions carry the
            // subclass's value.
            return string.Empty;
        }

        /// <summary>
        /// Handle package loading errors
        /// </summary>
        /// <param name="exception">Occurred exception</param>
        /// <param name="package">Processing package</param>
        /// <param name="loadBreakProvider">Provider indicating of wether to proceed with operation</param>
        internal override void HandlePackageLoadingError(Exception exception, PackagesListItem package, ILoadBreakProvider loadBreakProvider)
        {
            // Exact type comparison, so a subclass of the runtime exception type falls to a later
            // branch; the type itself is resolved per SSIS version through SsisLibraryManager.
            if (exception.GetType() == SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType)
            {

                // ErrorCode is fetched through SsisLibraryManager by property name, since the
                // exception type is only known at run time, and converted to int for the
                // comparison.
                if (Convert.ToInt32(SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType,
                        exception, "ErrorCode")) == -1073659849) //this means package password is incorrect
                {
                    // A password failure is classed as InsufficientPrivileges rather than
                    // LoadingFault, with the package path filled into the message and the original
                    // exception kept as inner exception.
                    var newException = new SsisPackageComparisonEngineException(ExceptionType.InsufficientPrivileges, 
                        ExceptionSeverity.Error, string.Format(SelsaRen.Common.SSISLoader.Properties.Resources.WRONGPASSWORD, package.PackagePath), exception);
                    newException.DataSource = GetDataSource();
                    newException.PackageName = package.PackagePath;

                    // The wrapped error is thrown when no provider is given or BreakLoad returns
                    // true; when BreakLoad returns false the error is dropped and the method
                    // returns without throwing. Every branch below follows the same rule.
                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(newException))
                    {
                        throw newException;
                    }
                    return;
                }

                // Any other runtime error becomes a LoadingFault whose message combines the
                // package path with the original message.
                var loadFaultException = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, 
                    ExceptionSeverity.Error, string.Format(SelsaRen.Common.SSISLoader.Properties.Resources.PACKAGELOADERROR, package.PackagePath, exception?.Message), exception); 
                loadFaultException.DataSource = GetDataSource();
                loadFaultException.PackageName = package.PackagePath;

                if (loadBreakProvider == null || loadBreakProvider.BreakLoad(loadFaultException))
                {
                    throw loadFaultException;
                }
                return; 
            }

            // Same handling for the generic DTS exception type: the error code on the right maps
            // to InsufficientPrivileges, everything else to LoadingFault.
            if (exception.GetType() == SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType) 
            {
                if (Convert.ToInt32(SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType,
                        exception, "ErrorCode")) == -2146893813) //this means User key is incorrect
                {
                    var newException = new SsisPackageComparisonEngineException(ExceptionType.InsufficientPrivileges, 
                        ExceptionSeverity.Error, string.Format(SelsaRen.Common.SSISLoader.Properties.Resources.WRONGUSERKEY, package.PackagePath), exception);
                    newException.DataSource = GetDataSource();
                    newException.PackageName = package.PackagePath;

                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(newException))
                    {
                        throw newException;
                    }
                    return;
                }

                var loadFaultException = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, 
                    ExceptionSeverity.Error, string.Format(SelsaRen.Common.SSISLoader.Properties.Resources.PACKAGELOADERROR, package.PackagePath, exception?.Message), exception); 
                loadFaultException.DataSource = GetDataSource();
                loadFaultException.PackageName = package.PackagePath;

                if (loadBreakProvider == null || loadBreakProvider.BreakLoad(loadFaultException))
                {
                    throw loadFaultException;
                }
                return; 
            }


            // Exceptions of neither SSIS type, for example IO or XML errors, become a
            // LoadingFault.
            var defaultException = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, 
                ExceptionSeverity.Error, string.Format(SelsaRen.Common.SSISLoader.Properties.Resources.PACKAGELOADERROR, package.PackagePath, exception?.Message), exception); 
            defaultException.DataSource = GetDataSource();
            defaultException.PackageName = package.PackagePath;

            // Last branch, so when BreakLoad returns false the method simply ends.
            if (loadBreakProvider == null || loadBreakProvider.BreakLoad(defaultException))
            {
                throw defaultException;
            }
        }

        /// <summary>
        /// Perform loading of Package with PackagePath = passed package’s PackagePath
        /// </summary>
        /// <param name="passwordProvider">Password provider</param>
        /// <param name="loadBreakProvider">Break load provider</param>
        /// <param name="progressInfo">Progress manipulator</param>
        /// <param name="cancelStateProvider"></param>
        /// <param name="package">Package to load Package for</param>
        internal override void LoadPackage(IPackagePasswordProvider passwordProvider, ILoadBreakProvider loadBreakProvider, 
            IProgressInfo progressInfo, ICancelStateProvider cancelStateProvider, SsisPackagesListItem package)
        {
            // Format checks run before any file access: a package whose header says SSIS 2008
            // cannot be loaded by a connection initialised for the 2005 runtime.
            if (package.PackageFormatVersion == PackageFormatVersionType.Ssis2008 && Version == SsisVersion.MsSql2005)
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error,
                    string.Format(SelsaRen.Common.SSISLoader.Properties.Resources.UNSUPPORTEDPACKAGEFORMATVERSION, package.PackagePath, package.PackageFormatVersion));
            }

            // WrongVersion is set by LoadAdditionalProperties when the PackageFormatVersion text
            // could not be parsed as an integer, so such packages are refused here.
            if (package.PackageFormatVersion == PackageFormatVersionType.WrongVersion)
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error,
                        string.Format(SelsaRen.Common.SSISLoader.Properties.Resources.WRONGPACKAGEFORMATVERSION, package.PackagePath, package.PackageFormatVersion));
            }

            // Catalog packages are read from their local temporary copy, because PackagePath then
            // holds the catalog path rather than a file.
            string realPackagePath = (package.StorageType == StorageType.SsisDbCatalog ? package.TempLocalPath : package.PackagePath);
            // Storage type is passed as FileSystem even for catalog packages, since at this point
            // the package is always read from a local file.
            string password = SsisEngine.SetupPackagePasswordIfNeeded(passwordProvider, StorageType.FileSystem, realPackagePath);

            // VersionGUID is set only when the XML header contained that property; when it is
            // missing, base data has to come from the runtime package, so the package is loaded
            // first and SetPackageBaseData runs after it.
            if (package.VersionGUID == null) // this is used to prevent reloding of package if package is loaded once in LoadPackagesInformation method
            {
                if (package.Package == null)
                {
                    var resultPackage = SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(Version).ApplicationType, SsisEngine.GetApplication(),
                                                                          "LoadPackage", new object[] { realPackagePath, null }, true);

                    package.SetPackage(resultPackage, Version);						
                }

                package.SetPackageBaseData(Version);
            }
            
            // Reached on both paths: when the header already supplied base data, this is where the
            // runtime package is loaded; when SetPackage above already filled Package, the call is
            // skipped.
            if (package.Package == null)
            {
                var resultPackage = SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(Version).ApplicationType, SsisEngine.GetApplication(),
                                                                  "LoadPackage", new object[] { realPackagePath, null }, true);

                package.SetPackage(resultPackage, Version);						
            }

            //sets real password (without possible BOM if any (BOM is stripped while reading)) 
            package.PackagePassword = password;
        }

        /// <summary>
        /// Loads the packages information.
        /// </summary>
        /// <param name="passwordProvider">Package password provider.</param>
        /// <param name="progressInfo">Progress manipulator.</param>
        /// <returns>List of loaded packages</returns>
        internal override PackagesListItemList LoadPackagesInformation(IPackagePasswordProvider passwordProvider, IProgressInfo progressInfo)
        {
            // Result list, filled with the first entry of each package and then filtered against
            // the full list.
            var alreadyLoadedPackages = new PackagesListItemList();
            // Every file is opened and its header parsed here, so this is the costly step and the
            // one that reports progress.
            PackagesListItemList memPackagesList = GetPackageAttributesList(progressInfo); // this will get all packages information 

            foreach (var item in memPackagesList)
            {
                // FindPackageInList decides what counts as the same package; an entry is added
                // only when no kept entry matches it, e.g. files A, B and a copy of A yield [A,
                // B].
                if (FindPackageInList(item, alreadyLoadedPackages) == null)
                {
                    alreadyLoadedPackages.Add(item); // creating the comparison list
                }
            }

            // The index advances only when nothing is removed, because RemoveAt shifts the next
            // entry into position i.
            for (int i = 0; i < alreadyLoadedPackages.Count;)
            {
                // Kept entries that FindPackageInList does not locate in the full list are
                // dropped.
                if (FindPackageInList(alreadyLoadedPackages[i], memPackagesList) == null)
                {
                    alreadyLoadedPackages.RemoveAt(i);
                    continue;
                }
                i++;
            }

            return alreadyLoadedPackages;
        }

        /// <summary>
        /// Loads the packages list.
        /// </summary>
        /// <returns></returns>
        internal override PackagesListItemList LoadPackagesList()
        {
            // No file is opened here; each stored path becomes a FileSystem entry with only its
            // path set, and an empty file list gives an empty result.
            var result = new PackagesListItemList();
            foreach (string fileName in m_fileNames)
            {
                result.Add(new SsisPackagesListItem(StorageType.FileSystem, fileName));
            }

            return result;
        }

        /// <summary>
        /// Loads additional property information for passed PackagesListItem (to be used when finding single package)
        /// </summary>
        /// <param name="passwordProvider">Password provider</param>
        /// <param name="singlePackage">PackagesListItem to load additional data for</param>
        internal override void LoadSinglePackageInformation(IPackagePasswordProvider passwordProvider, PackagesListItem singlePackage)
        {
            // The password provider is not used; only the XML header of the file is read.
            LoadAdditionalProperties(singlePackage);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Get list of package descriptors
        /// </summary>
        /// <param name="progressInfo"></param>
        /// <returns></returns>
        private PackagesListItemList GetPackageAttributesList(IProgressInfo progressInfo)
        {               
            PackagesListItemList packagesList = new PackagesListItemList();
            // Entries are produced in the order of m_fileNames, one per file, without
            // de-duplication.
            foreach (String file in m_fileNames)
            {
                string filePath = file;
                string tempLocalPath = string.Empty;

                StorageType type = StorageType.FileSystem;

                // For an SsisDbCatalogConnection the stored name is the local temporary file, and
                // the catalog path is looked up in PackagePathsDictionary with that name as key.
                var connectionSsisDb = this as SsisDbCatalogConnection;
                if (connectionSsisDb != null)
                {
                    tempLocalPath = file;
                    filePath = connectionSsisDb.PackagePathsDictionary[file];
                    type = StorageType.SsisDbCatalog;
                }

                // For file-system entries TempLocalPath stays empty; LoadAdditionalProperties and
                // LoadPackage read PackagePath for that storage type.
                var item = new SsisPackagesListItem(type, filePath);               
                item.TempLocalPath = tempLocalPath;

                // Progress reporting is optional; a null progressInfo only skips the message.
                if (progressInfo != null)
                {
                    progressInfo.SetText(MessageFormatter.Format(String.Format(SelsaRen.Common.SSISLoader.Properties.Resources.PROCESSINGPACKAGE, item.Name, Version)));                     
                }

                LoadAdditionalProperties(item);
                packagesList.Add(item);
                           
            }
            return packagesList; 
        }

        /// <summary>
        /// Load additional information from .dtsx file that can not be loaded with LibaryMethod.LoadPackage
        /// </summary>
        /// <param name="item">PackagesListItem to load additional data for</param>
        internal static void LoadAdditionalProperties(PackagesListItem item)
        {
            // Catalog entries point at their temporary local copy, the only one that exists as a
            // file.
            string resultPath = item.PackagePath;
            if (item.StorageType == StorageType.SsisDbCatalog)
            {
                resultPath = item.TempLocalPath;
            }

            // XmlReader.Create opens the path directly, so a missing or malformed file raises an
            // exception to the caller.
            using (var reader = XmlReader.Create(resultPath))
            {                
                // IsStartElement first moves past the XML declaration to the root element; an
                // EncryptedData root sets full password encryption and nothing further is read.
                if (reader.IsStartElement("EncryptedData"))
                {
                    item.Protection = PackageProtection.EncryptAllWithPassword;
                }
                else if (reader.IsStartElement("DTS:Executable"))
                {
                    // Only the exact value "1" counts as encrypted; an absent or other value falls
                    // through to the property scan.
                    string encryptedString = reader.GetAttribute("Encrypted");
                    if (encryptedString != null && encryptedString == "1")
                    {
                        item.Protection = PackageProtection.EncryptAllWithUserKey;
                    }
                    else
                    {
                        // Counts recognised properties; the scan stops once five have matched, one
                        // per name below, or when the reader reaches the end of the file.
                        int readedPropertiesCount = 0;
                        reader.ReadToDescendant("DTS:Property");
                        while (!reader.EOF && readedPropertiesCount < 5)
                        {
                            // Each pass offers the current DTS:Property element to all five names;
                            // ReadProperty consumes the element only when its DTS:Name equals the
                            // requested name.
                            string protectionLevel = ReadProperty(reader, "ProtectionLevel", ref readedPropertiesCount);
                            if (protectionLevel != null)
                            {
                                // Only levels "0", "1" and "2" are mapped; any other value leaves
                                // Protection unchanged.
                                switch (protectionLevel)
                                {
                                    case "0":
                                        item.Protection = PackageProtection.DontSaveSensitive;
                                        break;
                                    case "1":
                                        item.Protection = PackageProtection.EncryptSensitiveWithUserKey;
                                        break;
                                    case "2":
                                        item.Protection = PackageProtection.EncryptSensitiveWithPassword;
                                        break;
                                    default:
                                        break;
                                }
                            }


                            //get package version
                            string versionGuid = ReadProperty(reader, "VersionGUID", ref readedPropertiesCount);
                            // VersionGUID is assigned only when present, and LoadPackage relies on
                            // it being null to decide whether base data still has to be set.
                            if (versionGuid != null)
                            {
                                item.VersionGUID = versionGuid;
                            }


                            //get package name
                            string packageName = ReadProperty(reader, "ObjectName", ref readedPropertiesCount);
                            if (packageName != null)
                            {
                                item.Name = packageName;
                            }

                            //get package guid
                            string packageGuid = ReadProperty(reader, "DTSID", ref readedPropertiesCount);
                            if (packageGuid != null)
                            {
                                item.PackageGUID = packageGuid;
                            }

                            //get package format version
                            string formatVersion = ReadProperty(reader, "PackageFormatVersion", ref readedPropertiesCount);
                            // int.Parse throws on non-numeric text, caught below; a number with no
                            // named PackageFormatVersionType member is still cast without error.
                            if (formatVersion != null)
                            {
                                try
                                {
                                    item.PackageFormatVersion = (PackageFormatVersionType)int.Parse(formatVersion);
                                }
                                catch (Exception ex)
                                {
                                    try //log the error
                                    {
                                        throw new SsisCompareInternalException(ex.Message, ex);
                                    }
                                    catch (SsisCompareInternalException)
                                    {
                                    }

                                    // Unparseable text marks the entry as WrongVersion, which
                                    // LoadPackage later rejects.
                                    item.PackageFormatVersion = PackageFormatVersionType.WrongVersion;
                                }
                            }
                            // Moves to the next DTS:Property sibling for the next pass.
                            reader.ReadToNextSibling("DTS:Property");
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Read specified property from the file.
        /// </summary>
        /// <param name="reader">The XMLReader instance.</param>
        /// <param name="propertyName">Name of property to read.</param>
        /// <param name="readProp">Readed count of properties.</param>
        /// <returns></returns>
        static private string ReadProperty(XmlReader reader, string propertyName, ref int readProp)
        {
            // Property elements name themselves in their DTS:Name attribute and hold the value as
            // element text.
            if (reader.GetAttribute("DTS:Name") == propertyName)
            {
                readProp++;
                // The counter is bumped only on a match; ReadString returns the element's text
                // content and advances the reader past it.
                return reader.ReadString();
            }
            return null;
        }
        #endregion
    }
}
