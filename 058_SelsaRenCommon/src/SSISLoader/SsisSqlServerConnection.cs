/*
 * Loads SSIS packages stored on a SQL Server instance for one SsisVersion, which the constructors
 * either take directly or read from the server. Every package load goes through LoadDtsPackage,
 * which calls LoadFromSqlServer on that version's Application type through SsisLibraryManager
 * using the stored server name and credentials. LoadPackagesInformation lists the server's
 * packages, loads each one to fill in its protection level, and drops duplicates. LoadPackage
 * loads the package object only when it is missing. HandlePackageLoadingError turns load
 * exceptions into SsisPackageComparisonEngineException and throws it unless an ILoadBreakProvider
 * asks to continue.
 */
using System;
using SelsaRen.Common.SsisLoader.Helpers;
using SelsaRen.Common.SSISLoader.Properties;
using Convert = System.Convert;

namespace SelsaRen.Common.SsisLoader
{
    public class SsisSqlServerConnection : ServerConnection
    {
        public SsisSqlServerConnection(string serverName, SsisVersion version) : base(serverName)
        {
            Initialize(version);
        }

        /// <summary>
        /// Chains to the version constructor, so Initialize runs before the credentials are
        /// assigned.
        /// </summary>
        public SsisSqlServerConnection(string serverName, string sqlServerUserName,
            string sqlServerPassword, SsisVersion version) : this(serverName, version)
        {
            SqlServerUserName = sqlServerUserName;
            SqlServerPassword = sqlServerPassword;
        }

        /// <summary>
        /// No version is given here, so the credentials are set first because they are needed to
        /// connect and ask the server for its SQL Server version, which is then passed to
        /// Initialize.
        /// </summary>
        public SsisSqlServerConnection(string serverName, string sqlServerUserName, string sqlServerPassword)
            : base(serverName)
        {
            SqlServerUserName = sqlServerUserName;
            SqlServerPassword = sqlServerPassword;

            var serverConnection = SsisServerHelper.GetServerConnection(ServerName, SqlServerUserName, SqlServerPassword);
            Initialize(SsisServerHelper.GetSqlServerVersion(serverConnection));
        }

        public string SqlServerPassword { get; set; }

        public string SqlServerUserName { get; set; }

        internal override string GetDataSource()
        {
            return ServerName;
        }

        /// <summary>
        /// Sorts the failure by its exact runtime type, compared with GetType equality so
        /// subclasses are not matched, and then by its ErrorCode, giving four outcomes: an
        /// InsufficientPrivileges error with the WRONGPASSWORD or WRONGUSERKEY message, or a
        /// LoadingFault carrying the original message.
        /// </summary>
        internal override void HandlePackageLoadingError(Exception exception, PackagesListItem package,
            ILoadBreakProvider loadBreakProvider)
        {
            // The DTS exception types differ per SSIS version, so they are looked up through the
            // library manager instance for this connection's Version.
            if (exception.GetType() == SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType)
            {
                // ErrorCode is read by reflection because the exception type is only known at run
                // time; the boxed value is then converted to int for comparison.
                var errorCode = SsisLibraryManager.GetPropertyValue(
                    SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType, exception, "ErrorCode");

                if (Convert.ToInt32(errorCode) == -1073659849 || Convert.ToInt32(errorCode) == -1073659806)
                {
                    SsisPackageComparisonEngineException ssisException = new SsisPackageComparisonEngineException(
                        ExceptionType.InsufficientPrivileges, ExceptionSeverity.Error,
                        string.Format(Resources.WRONGPASSWORD, package.PackagePath), exception);

                    ssisException.DataSource = GetDataSource();
                    ssisException.PackageName = package.PackagePath;

                    // With no provider the error is always thrown; with a provider, loading
                    // continues only when BreakLoad returns false, and the method then returns
                    // normally.
                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ssisException))
                    {
                        throw ssisException;
                    }
                }
                else
                {
                    SsisPackageComparisonEngineException ssisException = new SsisPackageComparisonEngineException(
                        ExceptionType.LoadingFault, ExceptionSeverity.Error,
                        string.Format(Resources.PACKAGELOADERROR, package.PackagePath, exception?.Message), exception);

                    ssisException.DataSource = GetDataSource();
                    ssisException.PackageName = package.PackagePath;

                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ssisException))
                    {
                        throw ssisException;
                    }
                }
            }
            else if (exception.GetType() == SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType)
            {
                var errorCode = SsisLibraryManager.GetPropertyValue(
                    SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType, exception, "ErrorCode");

                if (Convert.ToInt32(errorCode) == -2146893813)
                {
                    // This branch sets DataSource but not PackageName on the exception.
                    SsisPackageComparisonEngineException ssisException = new SsisPackageComparisonEngineException(
                        ExceptionType.InsufficientPrivileges, ExceptionSeverity.Error,
                        string.Format(Resources.WRONGUSERKEY, package.PackagePath), exception);

                    ssisException.DataSource = GetDataSource();

                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ssisException))
                    {
                        throw ssisException;
                    }
                }
                else
                {
                    SsisPackageComparisonEngineException ssisException = new SsisPackageComparisonEngineException(
                        ExceptionType.LoadingFault, ExceptionSeverity.Error,
                        string.Format(Resources.PACKAGELOADERROR, package.PackagePath, exception?.Message), exception);

                    ssisException.DataSource = GetDataSource();
                    ssisException.PackageName = package.PackagePath;

                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ssisException))
                    {
                        throw ssisException;
                    }
                }
            }
            else
            {
                SsisPackageComparisonEngineException ssisException = new SsisPackageComparisonEngineException(
                    ExceptionType.LoadingFault, ExceptionSeverity.Error,
                    string.Format(Resources.PACKAGELOADERROR, package.PackagePath, exception?.Message), exception);

                ssisException.DataSource = GetDataSource();
                ssisException.PackageName = package.PackagePath;

                if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ssisException))
                {
                    throw ssisException;
                }
            }
        }

        /// <summary>
        /// The password returned by the provider setup is stored on the item after loading, so it
        /// stays available for later use of the package.
        /// </summary>
        internal override void LoadPackage(IPackagePasswordProvider passwordProvider, ILoadBreakProvider loadBreakProvider,
            IProgressInfo progressInfo, ICancelStateProvider cancelStateProvider, SsisPackagesListItem package)
        {
            string password = SsisEngine.SetupPackagePasswordIfNeeded(passwordProvider, package.StorageType,
                package.PackagePath);

            // A null VersionGUID means the base data has not been read yet, so the package is
            // loaded and both the package object and its base data are set.
            if (package.VersionGUID == null)
            {
                package.SetPackage(LoadDtsPackage(package), Version);
                package.SetPackageBaseData(Version);
            }

            // Covers items whose base data is already present but that hold no package object, so
            // the package is loaded again without refreshing the base data.
            if (package.Package == null)
            {
                package.SetPackage(LoadDtsPackage(package), Version);
            }

            package.PackagePassword = password;
        }

        /// <summary>
        /// Each listed package is fully loaded to fill in its protection level, so exceptions other
        /// than the recognised encryption cases pass out of this method.
        /// </summary>
        internal override PackagesListItemList LoadPackagesInformation(IPackagePasswordProvider passwordProvider,
            IProgressInfo progressInfo)
        {
            var combinedList = new PackagesListItemList();
            var sqlConnector = new SsisSqlPackagesList(this);
            var sqlPackages = sqlConnector.GetPackagesList();

            foreach (var item in sqlPackages)
            {
                if (progressInfo != null)
                {
                    progressInfo.SetText(MessageFormatter.Format(
                        string.Format(Resources.PROCESSINGPACKAGE, item.Name, Version)));
                }

                LoadAdditionalProperties(item, passwordProvider);

                // A package is added only when FindPackageInList finds no match already in the
                // combined list, so the first occurrence wins.
                if (FindPackageInList(item, combinedList) == null)
                {
                    combinedList.Add(item);
                }
            }

            // Keeps only entries that FindPackageInList still finds in the server list; the index
            // advances only when nothing is removed, because RemoveAt shifts later items down. For
            // example, with [A, B, C] and B removed at i = 1, C moves to index 1 and is checked
            // next.
            for (int i = 0; i < combinedList.Count;)
            {
                if (FindPackageInList(combinedList[i], sqlPackages) == null)
                {
                    combinedList.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            return combinedList;
        }

        /// <summary>
        /// Returns the raw server listing, without loading packages or removing duplicates.
        /// </summary>
        internal override PackagesListItemList LoadPackagesList()
        {
            var sqlConnector = new SsisSqlPackagesList(this);

            return sqlConnector.GetPackagesList();
        }

        internal override void LoadSinglePackageInformation(IPackagePasswordProvider passwordProvider,
            PackagesListItem singlePackage)
        {
            LoadAdditionalProperties(singlePackage, passwordProvider);
        }

        /// <summary>
        /// Items that are not SsisPackagesListItem are left untouched; for the rest, the package is
        /// loaded only to read its protection level.
        /// </summary>
        private void LoadAdditionalProperties(PackagesListItem item, IPackagePasswordProvider passwordProvider)
        {
            SsisPackagesListItem info = item as SsisPackagesListItem;
            if (info != null)
            {
                try
                {
                    // The password returned here is discarded; the call is made only for its setup
                    // effect before the load.
                    SsisEngine.SetupPackagePasswordIfNeeded(passwordProvider, item.StorageType, item.PackagePath);
                    info.SetPackage(LoadDtsPackage(item), Version);
                    info.SetPackageBaseData(Version);

                    info.Protection = info.GetProtectionLevel(SsisLibraryManager.GetInstance(Version).PackageType,
                        info.Package);
                }
                catch (Exception e)
                {
                    // These error codes are read as a sign that the package is encrypted, so the
                    // protection level is recorded instead of failing and the listing goes on;
                    // other codes of the same types are rethrown with their stack intact.
                    if (e.GetType() == SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType)
                    {
                        var errorCode = SsisLibraryManager.GetPropertyValue(
                            SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType, e, "ErrorCode");

                        if (Convert.ToInt32(errorCode) == -1073659849 || Convert.ToInt32(errorCode) == -1073659806)
                        {
                            info.Protection = PackageProtection.EncryptAllWithPassword;
                        }
                        else
                        {
                            throw;
                        }
                    }
                    else if (e.GetType() == SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType)
                    {
                        var errorCode = SsisLibraryManager.GetPropertyValue(
                            SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType, e, "ErrorCode");

                        if (Convert.ToInt32(errorCode) == -2146893813)
                        {
                            info.Protection = PackageProtection.EncryptAllWithUserKey;
                        }
                        else
                        {
                            throw;
                        }
                    }
                    else
                    {
                        // Exceptions of any other type are wrapped as a LoadingFault naming this
                        // server and package, with no break provider consulted.
                        SsisPackageComparisonEngineException ssisException = new SsisPackageComparisonEngineException(
                            ExceptionType.LoadingFault, ExceptionSeverity.Error,
                            string.Format(Resources.PACKAGELOADERROR, info.PackagePath, e?.Message), e);

                        ssisException.DataSource = GetDataSource();
                        ssisException.PackageName = info.PackagePath;

                        throw ssisException;
                    }
                }
            }
        }

        /// <summary>
        /// Reflection is used so the same code works against whichever SSIS library version is
        /// loaded; the user name and password are passed as stored and may be null when the
        /// version-only constructor was used.
        /// </summary>
        private object LoadDtsPackage(PackagesListItem item)
        {
            return SsisLibraryManager.CallMethod(
                SsisLibraryManager.GetInstance(Version).ApplicationType, SsisEngine.GetApplication(),
                "LoadFromSqlServer",
                new object[] { item.PackagePath, ServerName, SqlServerUserName, SqlServerPassword, null },
                true);
        }
    }
}
