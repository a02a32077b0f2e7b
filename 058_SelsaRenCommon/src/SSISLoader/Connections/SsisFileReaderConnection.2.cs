/*
 * Loads SSIS packages from .dtsx files on disk, using the runtime library picked by Version. The
 * file names in m_fileNames drive every list method. LoadPackagesList wraps each name as a bare
 * FileSystem item. LoadPackagesInformation and LoadSinglePackageInformation also read protection
 * level, VersionGUID, name, package GUID and format version straight from the package XML, without
 * the SSIS runtime. LoadPackage checks the format version gathered by that read, resolves the
 * password and loads the package object by reflection. HandlePackageLoadingError wraps runtime
 * failures in SsisPackageComparisonEngineException, which an ILoadBreakProvider may suppress. When
 * the instance is an SsisDbCatalogConnection, the file names are local copies that map to catalog
 * paths.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader.Connections
{
    using Helpers;

    public class SsisFileReaderConnection : Connection
    {
        /// <summary>
        /// Paths of the package files this connection serves. The constructor sets it to an empty
        /// list, and SsisFileSystemConnection replaces it through its FileNames setter with the
        /// files that passed ValidateFile.
        /// </summary>
        protected List<string> m_fileNames = null;
        public SsisFileReaderConnection()
        {
            m_fileNames = new List<string>();
        }

        /// <summary>
        /// Loads the runtime package object for one list item and attaches its password. It relies
        /// on PackageFormatVersion and VersionGUID having been read from the XML earlier. A format
        /// that the current library cannot open is rejected before any load attempt.
        /// </summary>
        internal override void LoadPackage(IPackagePasswordProvider passwordProvider, ILoadBreakProvider loadBreakProvider, IProgressInfo progressInfo, ICancelStateProvider cancelStateProvider, SsisPackagesListItem package)
        {
            //check for package version compatibility
            if (package.PackageFormatVersion == PackageFormatVersionType.Ssis2008 &&
                Version == SsisVersion.MsSql2005)
            {
                // A 2008-format package cannot be opened with the 2005 library, so loading stops
                // here with a LoadingFault.
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, Properties.Resources.UNSUPPORTEDPACKAGEFORMATVERSION);
            }
            if (package.PackageFormatVersion == PackageFormatVersionType.WrongVersion)
            {
                // WrongVersion is set by LoadAdditionalProperties when the format number in the
                // XML cannot be parsed.
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, Properties.Resources.WRONGPACKAGEFORMATVERSION);
            }

            // Catalog packages are opened from their local temporary copy, because PackagePath
            // holds the catalog path and not a file.
            var path = package.StorageType == StorageType.SsisDbCatalog ? package.TempLocalPath : package.PackagePath;
            // The password is obtained before loading, but it is only stored on the item after the
            // package object has been set.
            var strPassword = SsisEngine.SetupPackagePasswordIfNeeded(passwordProvider, StorageType.FileSystem, path);

            //set up VersionGUID before package loading, so it will return proper error if package has wrong format
            if (package.VersionGUID == null)
            {
                //we need package fo getting versionGUID, so we have to handle this situation here and not in SetPackageBaseData
                if (package.Package == null)
                {
                    //load package
                    object loadedPackage =
                        SsisLibraryManager.CallMethod(
                            SsisLibraryManager.GetInstance(
                                Version).
                            ApplicationType,
                            SsisEngine.GetApplication(),
                            "LoadPackage",
                            new object[]
                        {
                            path,
                            null
                        } ,true);
                    package.SetPackage(loadedPackage, Version);
                }

                package.SetPackageBaseData(Version);
            }

            //load package
            if (package.Package == null)
            {
                // This block runs only when VersionGUID was already known and no package object
                // exists yet. When VersionGUID was null, the block above has already loaded the
                // package. The runtime LoadPackage method is invoked by reflection with the file
                // path and a null second argument.
                object loadedPackage =
                    SsisLibraryManager.CallMethod(
                        SsisLibraryManager.GetInstance(Version).ApplicationType,
                        SsisEngine.GetApplication(),
                        "LoadPackage",
                        new object[] {path, null},true);
                package.SetPackage(loadedPackage, Version);
            }

            package.PackagePassword = strPassword;
        }

        /// <summary>
        /// Turns an exception raised while loading a package into an
        /// SsisPackageComparisonEngineException tagged with this connection's data source and the
        /// package path. Every branch throws the wrapped exception unless a load-break provider is
        /// given and its BreakLoad returns false; in that case the method returns normally and the
        /// error is dropped.
        /// </summary>
        internal override void HandlePackageLoadingError(System.Exception exception, PackagesListItem package, ILoadBreakProvider loadBreakProvider)
        {
            // The runtime type is compared exactly, so a subclass of the DTS runtime exception
            // type does not match here and falls through to the generic LoadingFault branch at the
            // end.
            if (exception.GetType() == SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType)
            {
                // ErrorCode is read by reflection because the exception type comes from the
                // version-specific library and is not known at compile time.
                long errorCode =
                    Convert.ToInt32(SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType, exception, "ErrorCode"));
                if (errorCode == -1073659849) //DTS_E_PASSWORDREQUIRED
                {
                    // A missing or wrong password is reported as InsufficientPrivileges rather
                    // than as a load fault.
                    SsisPackageComparisonEngineException newException =
                        new SsisPackageComparisonEngineException(
                            ExceptionType.InsufficientPrivileges,
                            ExceptionSeverity.Error,
                            string.Format(Properties.Resources.WRONGPASSWORD, package.PackagePath),
                            exception);
                    newException.DataSource = this.GetDataSource();
                    newException.PackageName = package.PackagePath;
                    
                    // A null provider means every error is thrown.
                    if(loadBreakProvider == null || loadBreakProvider.BreakLoad(newException))
                        throw newException;
                }
                else
                {
                    SsisPackageComparisonEngineException newException =
                        new SsisPackageComparisonEngineException(
                            ExceptionType.LoadingFault,
                            ExceptionSeverity.Error,
                            string.Format(Properties.Resources.PACKAGELOADERROR, package.PackagePath, exception.Message), exception);
                    newException.DataSource = this.GetDataSource();
                    newException.PackageName = package.PackagePath;

                    if(loadBreakProvider == null || loadBreakProvider.BreakLoad(newException))
                        throw newException;
                }
            }
            else if (exception.GetType() == SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType)
            {
                long errorCode =
                    Convert.ToInt32(
                        SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType, exception, "ErrorCode"));
                if (errorCode == -2146893813) //MK_E_FILEEXISTS
                {
                    // This error code is reported as a wrong user key, classed as
                    // InsufficientPrivileges.
                    SsisPackageComparisonEngineException newException =
                        new SsisPackageComparisonEngineException(
                            ExceptionType.InsufficientPrivileges,
                            ExceptionSeverity.Error,
                            string.Format(Properties.Resources.WRONGUSERKEY, package.PackagePath),
                            exception);
                    newException.DataSource = this.GetDataSource();
                    newException.PackageName = package.PackagePath;

                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(newException))
                        throw newException;
                }
                else
                {
                    SsisPackageComparisonEngineException newException =
                        new SsisPackageComparisonEngineException(
                            ExceptionType.LoadingFault,
                            ExceptionSeverity.Error,
                            string.Format(Properties.Resources.PACKAGELOADERROR, package.PackagePath, exception.Message), exception);
                    
                    newException.DataSource = this.GetDataSource();
                    newException.PackageName = package.PackagePath;

                    if(loadBreakProvider == null || loadBreakProvider.BreakLoad(newException))
                        throw newException;
                }
            }
            else
            {
                // Any other exception type becomes a LoadingFault, with the original message
                // formatted into the text and kept as the inner exception.
                SsisPackageComparisonEngineException newException =
                    new SsisPackageComparisonEngineException(
                        ExceptionType.LoadingFault,
                        ExceptionSeverity.Error,
                        string.Format(Properties.Resources.PACKAGELOADERROR, package.PackagePath, exception.Message), exception);
                newException.DataSource = this.GetDataSource();
                newException.PackageName = package.PackagePath;

                if(loadBreakProvider == null || loadBreakProvider.BreakLoad(newException))
                    throw newException;
            }
        }

        #region PackageList loading - additional properties loading
        /// <summary>
        /// Builds the list cheaply, with one FileSystem item per file name and no file access.
        /// Properties such as protection, name and version stay unset until
        /// LoadAdditionalProperties runs.
        /// </summary>
        internal override PackagesListItemList LoadPackagesList()
        {
            var packagesList = new PackagesListItemList();

            foreach (string filename in m_fileNames)
            {
                packagesList.Add(new SsisPackagesListItem(StorageType.FileSystem, filename));
            }

            return packagesList;
        }
        /// <summary>
        /// The password provider is not used here; only the unencrypted XML header of the file is
        /// read.
        /// </summary>
        internal override void LoadSinglePackageInformation(IPackagePasswordProvider passwordProvider, PackagesListItem singlePackage)
        {
            LoadAdditionalProperties(singlePackage);
        }

        #endregion
        #region Packages information

        /// <summary>
        /// Reads the XML metadata of every file and returns the items with duplicates removed.
        /// Duplicates are judged by FindPackageInList, and the first occurrence is kept.
        /// </summary>
        internal override PackagesListItemList LoadPackagesInformation(IPackagePasswordProvider passwordProvider, IProgressInfo progressInfo)
        {
            var packageList = new PackagesListItemList();
            PackagesListItemList forPackageAttributes = GetPackageAttributesList(progressInfo);
            
            foreach (PackagesListItem item in forPackageAttributes)
            {
                if (FindPackageInList(item, packageList) == null)
                    packageList.Add(item);
            }

            // The index advances only when nothing is removed, so the element that shifts into the
            // freed slot is still checked. For example, in [A, B, C] with B removed at i = 1, C
            // moves to index 1 and is tested next.
            for (int i = 0; i < packageList.Count; )
            {
                if (FindPackageInList(packageList[i], forPackageAttributes) == null)
                {
                    packageList.RemoveAt(i);
                }
                else
                {
                   i++;
                }
            }

            return packageList;
        }
        /// <summary>
        /// Creates one item per file name and fills its metadata from the file. No exception is
        /// caught here, so a file that cannot be opened or parsed stops the whole list.
        /// </summary>
        private PackagesListItemList GetPackageAttributesList(IProgressInfo progressInfo)
        {
            var itemsList = new PackagesListItemList();

            //get all package attributes
            foreach (string item in m_fileNames)
            {
                string path = item;
                var tempLocalPath = string.Empty;
                var storageType = StorageType.FileSystem;

                // For a catalog connection, the stored name is the local copy and the dictionary
                // gives the catalog path. The item therefore gets PackagePath from the catalog and
                // TempLocalPath from the file.
                var ssisCatalogConnection = this as SsisDbCatalogConnection;
                if (ssisCatalogConnection != null)
                {
                    tempLocalPath = item;
                    path = ssisCatalogConnection.PackagePathsDictionary[item];
                    storageType = StorageType.SsisDbCatalog;
                }

                var packageItem = new SsisPackagesListItem(storageType, path) { TempLocalPath = tempLocalPath };

                if (progressInfo != null)
                {
                    progressInfo.SetText(MessageFormatter.Format(string.Format(Properties.Resources.PROCESSINGPACKAGE, packageItem.Name, Version)));
                }
                
                // Reading the properties here means LoadPackage can later check the format version
                // without opening the package in the runtime.
                LoadAdditionalProperties(packageItem);

                itemsList.Add(packageItem);
            }

            return itemsList;
        }

        /// <summary>
        /// Reads additional SSIS package metadata so the context menu in package browser
        /// window for each package in the list can be constructed.
        /// </summary>
        /// <param name="item">Single Ssis package.</param>
        private static void LoadAdditionalProperties(PackagesListItem item)
        {
            // Catalog items are read from their local copy, matching the path choice in
            // LoadPackage.
            var path = item.PackagePath;
            if (item.StorageType == StorageType.SsisDbCatalog)
                path = item.TempLocalPath;

            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(path))
            {
                // IsStartElement skips to the first content node and tests the root element's
                // name. Any root other than these two leaves Protection and the other properties
                // untouched.
                if (reader.IsStartElement("EncryptedData"))
                {
                    // existence of EncryptedData element means that the package is encrypted with password but it does
                    // not mean that the metadata is encrypted too because we don't know whether it has ProtectionLevel = 2
                    // or ProtectionLevel = 4 -> we leave it to the end of file reading when this info element is read
                    item.Protection = PackageProtection.EncryptAllWithPassword;
                }
                else if(reader.IsStartElement("DTS:Executable"))
                {
                    // Only the exact value "1" marks user-key encryption of the whole package.
                    // Otherwise the readable properties are scanned.
                    string encrypted = reader.GetAttribute("Encrypted");
                    // DTS:Executable "Encrypted" element exists -> package has "EncryptAllWithUserKey" encryption
                    if(encrypted != null && encrypted== "1")
                    {
                        item.Protection = PackageProtection.EncryptAllWithUserKey;
                    }
                    else
                    {
                        // Counts how many of the five wanted properties (ProtectionLevel,
                        // VersionGUID, ObjectName, DTSID, PackageFormatVersion) have been matched.
                        int readedPropCount = 0;
                        reader.ReadToDescendant("DTS:Property");

                        // The scan stops at end of input, or as soon as all five properties have
                        // been found, so the rest of the file is not read.
                        while (!reader.EOF && readedPropCount < 5)
                        {
                            // package protection
                            var protectionLevel = ReadProperty(reader, "ProtectionLevel", ref readedPropCount);
                            if (protectionLevel != null)
                            {
                                // Only levels 0, 1 and 2 are mapped. Any other value leaves
                                // Protection as it was.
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
                                }
                            }

                            // version GUID
                            var versionGuid = ReadProperty(reader, "VersionGUID", ref readedPropCount);
                            if (versionGuid != null)
                                item.VersionGUID = versionGuid;

                            // package name
                            var packageName = ReadProperty(reader, "ObjectName", ref readedPropCount);
                            if (packageName != null)
                                item.Name = packageName;

                            var packageGuid = ReadProperty(reader, "DTSID", ref readedPropCount);
                            if (packageGuid != null)
                                item.PackageGUID = packageGuid;

                            // package version
                            var packageVersion = ReadProperty(reader, "PackageFormatVersion", ref readedPropCount);
                            if (packageVersion != null)
                            {
                                try
                                {
                                    // The cast does not check the number against the declared
                                    // members, so any integer is stored as it stands. Non-numeric
                                    // text lands in the catch block.
                                    item.PackageFormatVersion = (PackageFormatVersionType)int.Parse(packageVersion);
                                }
                                catch(System.Exception ex)
                                {
                                    try
                                    {
                                        throw new SsisCompareInternalException(ex.Message, ex);
                                    }
                                    catch(SsisCompareInternalException) { }
                                    
                                    // Marking the item as WrongVersion makes LoadPackage refuse it
                                    // later instead of failing here.
                                    item.PackageFormatVersion = PackageFormatVersionType.WrongVersion;
                                }
                            }

                            // Moves to the next DTS:Property at the same level.
                            reader.ReadToNextSibling("DTS:Property");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text of the current element when its DTS:Name attribute equals propertyName,
        /// and adds one to the caller's counter. It returns null otherwise.
        /// </summary>
        private static string ReadProperty(System.Xml.XmlReader reader, string propertyName, ref int readedPropCount)
        {
            // read the current property
            if (reader.GetAttribute("DTS:Name") == propertyName)
            {
                readedPropCount ++;
                // ReadString consumes the element's text and moves the reader past it. A later
                // ReadProperty call in the same pass then sees no DTS:Name attribute.
                return reader.ReadString();
            }
            return null;
        }
        #endregion
        
        /// <summary>
        /// An empty source name is copied into every wrapped load exception.
        /// SsisFileSystemConnection overrides it with "FileSystem".
        /// </summary>
        internal override string GetDataSource()
        {
            return string.Empty;
        }

        /// <summary>
        /// Classifies a candidate file by its extension and is passed as the filter to
        /// FileSystemHelper.ExtractFilesAndPopulateList by subclasses.
        /// </summary>
        public Common.FileValidationResult ValidateFile(string name)
        {
            var fileExtension = System.IO.Path.GetExtension(name);
            if (fileExtension is null)
            {
                return Common.FileValidationResult.MissingExtensions;
            }
            
            // String.Equals is an ordinal, case-sensitive comparison, so the extension must match
            // ".dtsx" or ".ispac" exactly.
            if (fileExtension.Equals(Common.SsisFileExtensions.DTSX))
            {
                return Common.FileValidationResult.Valid;
            }
            else if(fileExtension.Equals(Common.SsisFileExtensions.ISPAC))
            {
                return Common.FileValidationResult.RequireUnzipping;
            }
            else return Common.FileValidationResult.IncorectFileExtensions;


        }
    }
}
