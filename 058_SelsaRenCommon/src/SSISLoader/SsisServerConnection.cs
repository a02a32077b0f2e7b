/*
 * Connects to an SSIS server named by host, finds which SSIS versions it runs, and loads its
 * package list and packages through reflection on the version's runtime library. The static
 * helpers work without an instance: GetSSISVersionsFromRemote reads service names through a
 * PowerShell script, and IsServerInstalled asks the runtime for the server's version string. An
 * instance gets its list from SsisPackagesList, drops duplicates, then loads each package to read
 * its protection level. Load errors whose codes match the password or user key cases are turned
 * into a protection value or an InsufficientPrivileges exception; other errors become LoadingFault
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Language;
using System.Reflection;
using SelsaRen.Common.SsisLoader.Common;
using SelsaRen.Common.SSISLoader.Properties;

namespace SelsaRen.Common.SsisLoader
{
    public class SsisServerConnection : ServerConnection
    {
        /// <summary>
        /// Prefix of the service names that GetSSISVersionsFromRemote keeps; the text after it is
        /// read as the version number.
        /// </summary>
        private const string m_SSISServerName = "MsDtsServer";

        public string MsSqlRootFolder { get; set; } = "MSDB";

        /// <summary>
        /// The server name goes to the base class before Initialize runs with the chosen version.
        /// </summary>
        public SsisServerConnection(string serverName, SsisVersion version)
            : base(serverName)
        {
            Initialize(version);
        }

        /// <summary>
        /// Matches on the leading digits with no separator, tested in order from "9" to "15". For
        /// example "130" starts with "13" and gives MsSql2016, and "100" gives MsSql2008. A lone
        /// "1" or an empty string gives Incorrect, and a null argument throws.
        /// </summary>
        public static SsisVersion GetSSISVersion(string version)
        {
            if (version.StartsWith("9"))
                return SsisVersion.MsSql2005;
            if (version.StartsWith("10"))
                return SsisVersion.MsSql2008;
            if (version.StartsWith("11"))
                return SsisVersion.MsSql2012;
            if (version.StartsWith("12"))
                return SsisVersion.MsSql2014;
            if (version.StartsWith("13"))
                return SsisVersion.MsSql2016;
            if (version.StartsWith("14"))
                return SsisVersion.MsSql2017;
            if (version.StartsWith("15"))
                return SsisVersion.MsSql2019;
            return SsisVersion.Incorrect;
        }

        /// <summary>
        /// A null value is passed through as null rather than escaped; string.Format then writes it
        /// as empty text.
        /// </summary>
        private static string EscapeSingleQuoted(string value)
        {
            return value == null ? null : CodeGeneration.EscapeSingleQuotedStringContent(value);
        }

        /// <summary>
        /// Null is turned into an empty string first, so the result is always a quoted literal, at
        /// least "''".
        /// </summary>
        private static string QuoteSingle(string value)
        {
            return "'" + EscapeSingleQuoted(value ?? string.Empty) + "'";
        }

        /// <summary>
        /// Returns the versions found, in the order the script outputs them, with errorMessage
        /// empty; returns null with the exception message if anything throws. On the first unknown
        /// version it stops reading output but still returns the versions collected so far, with
        /// errorMessage set.
        /// </summary>
        public static List<SsisVersion> GetSSISVersionsFromRemote(ServerCredentials model, out string errorMessage)
        {
            try
            {
                var ssisVersionsList = new List<SsisVersion>();
                errorMessage = string.Empty;

                using (PowerShell powershell = PowerShell.Create())
                {
                    // The password and user name are only escaped, so the resource text must
                    // supply their quotes, while the server address is escaped and quoted here.
                    var command = string.Format(Resources.GETSSISFROMREMOTE, EscapeSingleQuoted(model.Password), EscapeSingleQuoted(model.Username), QuoteSingle(model.ServerAddress));
                    powershell.AddScript(command);
                    foreach (PSObject _ in powershell.Invoke())
                    {
                        // Splitting on "Name=" with empty entries removed leaves the name in the
                        // second piece, such as "MsDtsServer130" wrapped in double quotes; objects
                        // without that marker give one piece and are skipped.
                        var str = _.BaseObject.ToString().Split(new[] { "Name=" }, StringSplitOptions.RemoveEmptyEntries);

                        if (str.Length > 1)
                        {
                            var serverName = str[1].Trim(new[] { '"' });
                            if (serverName.StartsWith(m_SSISServerName))
                            {
                                // Removing the prefix from "MsDtsServer130" leaves "130", which
                                // GetSSISVersion maps to MsSql2016.
                                var version = GetSSISVersion(serverName.Replace(m_SSISServerName, ""));
                                if (version != SsisVersion.Incorrect)
                                    ssisVersionsList.Add(version);
                                else
                                {
                                    errorMessage = "Incorrect SSIS version; Message: " + _.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    return ssisVersionsList;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Returns true only when the server's reported version belongs to the requested release;
        /// message holds that version string, or the exception message when the call fails.
        /// </summary>
        public static bool IsServerInstalled(string serverName, SsisVersion ssisVersion, out string message)
        {
            try
            {
                var instance = SsisLibraryManager.CreateInstance(SsisLibraryManager.GetInstance(ssisVersion).ApplicationType);

                // Marks the second argument of GetServerInfo as by-reference, so the runtime
                // writes the version into args[1] rather than into the local variable.
                ParameterModifier[] modifiers = { new ParameterModifier(2) };
                modifiers[0][1] = true;
                string version = string.Empty;
                var args = new object[2] { serverName, version };
                SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(ssisVersion).ApplicationType, instance, "GetServerInfo", args, modifiers);
                version = (string)args[1];
                message = version;

                // Unlike GetSSISVersion these checks need a dot after the major number, so
                // "13.0.1601.5" with MsSql2016 gives true, while "130" matches no line and gives
                // false.
                if ((version.StartsWith("9.") && ssisVersion == SsisVersion.MsSql2005) ||
                    (version.StartsWith("10.") && ssisVersion == SsisVersion.MsSql2008) ||
                    (version.StartsWith("11.") && ssisVersion == SsisVersion.MsSql2012) ||
                    (version.StartsWith("12.") && ssisVersion == SsisVersion.MsSql2014) ||
                    (version.StartsWith("13.") && ssisVersion == SsisVersion.MsSql2016) ||
                    (version.StartsWith("14.") && ssisVersion == SsisVersion.MsSql2017) ||
                    (version.StartsWith("15.") && ssisVersion == SsisVersion.MsSql2019))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    throw new SsisCompareInternalException(ex.Message, ex);
                }
                catch (SsisCompareInternalException)
                {
                }

                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Two items match if they are the same object or have equal PackagePath and ServerName
        /// under ordinal string comparison; the first match is returned, or null when none is
        /// found.
        /// </summary>
        protected override PackagesListItem FindPackageInList(PackagesListItem listItem, PackagesListItemList list)
        {
            foreach (PackagesListItem item in list)
            {
                if (object.ReferenceEquals(item, listItem) ||
                    (item.PackagePath == listItem.PackagePath && item.ServerName == listItem.ServerName))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// The server name is what every exception raised here carries as its DataSource.
        /// </summary>
        internal override string GetDataSource()
        {
            return ServerName;
        }

        /// <summary>
        /// Sorts the error by the exception's exact runtime type, so subclasses of the two library
        /// types fall into the last branch. Each branch builds one exception and throws it only
        /// when no loadBreakProvider is given or BreakLoad returns true; otherwise the method
        /// returns and loading goes on with the next package.
        /// </summary>
        internal override void HandlePackageLoadingError(Exception exception, PackagesListItem package, ILoadBreakProvider loadBreakProvider)
        {
            if (exception.GetType() == SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType)
            {
                object errCode = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType, exception, "ErrorCode",
                    new object[0]);
                // Only these two runtime codes are reported as InsufficientPrivileges with the
                // WRONGPASSWORD text; any other code is a LoadingFault.
                if (Convert.ToInt32(errCode) == Convert.ToInt32(-1073659849) || Convert.ToInt32(errCode) == Convert.ToInt32(-1073659806))
                {
                    SsisPackageComparisonEngineException ex = new SsisPackageComparisonEngineException(
                        ExceptionType.InsufficientPrivileges,
                        ExceptionSeverity.Error,
                        string.Format(Resources.WRONGPASSWORD, package.PackagePath),
                        exception);
                    ex.DataSource = GetDataSource();
                    ex.PackageName = package.PackagePath;

                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
                        throw ex;
                }
                else
                {
                    SsisPackageComparisonEngineException ex = new SsisPackageComparisonEngineException(
                       ExceptionType.LoadingFault,
                       ExceptionSeverity.Error,
                       string.Format(Resources.PACKAGELOADERROR,
                       package.PackagePath, exception?.Message),
                       exception);
                    ex.DataSource = GetDataSource();
                    ex.PackageName = package.PackagePath;
                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
                        throw ex;
                }
            }
            else if (exception.GetType() == SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType)
            {
                object errCode = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType, exception, "ErrorCode",
                    new object[0]);
                // This single generic code is reported as InsufficientPrivileges with the
                // WRONGUSERKEY text.
                if (Convert.ToInt32(errCode) == Convert.ToInt32(-2146893813))
                {
                    SsisPackageComparisonEngineException ex = new SsisPackageComparisonEngineException(
                        ExceptionType.InsufficientPrivileges,
                        ExceptionSeverity.Error,
                        string.Format(Resources.WRONGUSERKEY, package.PackagePath),
                        exception);
                    ex.DataSource = GetDataSource();
                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
                        throw ex;
                }
                else
                {
                    SsisPackageComparisonEngineException ex = new SsisPackageComparisonEngineException(
                       ExceptionType.LoadingFault,
                       ExceptionSeverity.Error,
                       string.Format(Resources.PACKAGELOADERROR,
                       package.PackagePath, exception?.Message),
                       exception);
                    ex.DataSource = GetDataSource();
                    ex.PackageName = package.PackagePath;
                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
                        throw ex;
                }
            }
            else
            {
                SsisPackageComparisonEngineException ex = new SsisPackageComparisonEngineException(
                        ExceptionType.LoadingFault,
                        ExceptionSeverity.Error,
                        string.Format(Resources.PACKAGELOADERROR, package.PackagePath, exception?.Message),
                        exception);
                ex.DataSource = GetDataSource();
                ex.PackageName = package.PackagePath;
                if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
                    throw ex;
            }
        }

        /// <summary>
        /// Items that are not SsisPackagesListItem are left unchanged. Loading the package is how
        /// its protection level is found, so a load refused for one of the known password or user
        /// key codes is recorded as that protection value instead of failing.
        /// </summary>
        internal void LoadAdditionalProperties(PackagesListItem item, IPackagePasswordProvider passwordProvider)
        {
            var package = item as SsisPackagesListItem;
            if (package == null)
                return;
            try
            {
                SsisEngine.SetupPackagePasswordIfNeeded(passwordProvider, item.StorageType, item.PackagePath);
                package.SetPackage(LoadDtsPackage(item), Version);
                package.SetPackageBaseData(Version);
                package.Protection = package.GetProtectionLevel(SsisLibraryManager.GetInstance(Version).PackageType, package.Package);
            }
            catch (Exception ex)
            {
                if (ex.GetType() == SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType)
                {
                    object errCode = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsRuntimeExceptionType, ex, "ErrorCode",
                        new object[0]);
                    // The same runtime codes that HandlePackageLoadingError reports as a wrong
                    // password mark the package as EncryptAllWithPassword here; other codes are
                    // rethrown unchanged with their stack trace.
                    if (Convert.ToInt32(errCode) == Convert.ToInt32(-1073659849) || Convert.ToInt32(errCode) == Convert.ToInt32(-1073659806))
                        package.Protection = PackageProtection.EncryptAllWithPassword;
                    else
                        throw;
                }
                else
                    if (ex.GetType() == SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType)
                {
                    object errCode = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsGenericExceptionType, ex, "ErrorCode",
                        new object[0]);
                    if (Convert.ToInt32(errCode) == Convert.ToInt32(-2146893813))
                        package.Protection = PackageProtection.EncryptAllWithUserKey;
                    else
                        throw;
                }
                else
                    throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault,
                         ExceptionSeverity.Error,
                         string.Format(Resources.PACKAGELOADERROR, package.PackagePath, ex?.Message),
                         ex)
                    {
                        DataSource = GetDataSource(),
                        PackageName = package.PackagePath
                    };
            }
        }

        /// <summary>
        /// The password is fetched before loading so the runtime can open an encrypted package, and
        /// it is stored on the item only after loading succeeds.
        /// </summary>
        internal override void LoadPackage(IPackagePasswordProvider passwordProvider,
            ILoadBreakProvider loadBreakProvider, IProgressInfo progressInfo, ICancelStateProvider cancelStateProvider,
            SsisPackagesListItem package)
        {
            string password = SsisEngine.SetupPackagePasswordIfNeeded(passwordProvider, package.StorageType, package.PackagePath);
            // A null VersionGUID means base data was never read, so the package is loaded and its
            // base data set.
            if (package.VersionGUID == null)
            {
                package.SetPackage(LoadDtsPackage(package), Version);
                package.SetPackageBaseData(Version);
            }

            // Covers items whose base data exists but whose package object is missing, loading
            // only the package.
            if (package.Package == null)
                package.SetPackage(LoadDtsPackage(package), Version);

            package.PackagePassword = password;
        }

        /// <summary>
        /// Duplicates by path and server are kept once, in source order, and properties are loaded
        /// only for the first copy. Any load failure not handled in LoadAdditionalProperties ends
        /// the whole call.
        /// </summary>
        internal override PackagesListItemList LoadPackagesInformation(IPackagePasswordProvider passwordProvider, IProgressInfo progressInfo)
        {
            PackagesListItemList packages = new PackagesListItemList();
            SsisPackagesList list = new SsisPackagesList(this);
            PackagesListItemList sourcePackages = list.GetPackagesList();

            foreach (PackagesListItem item in sourcePackages)
            {
                if (FindPackageInList(item, packages) == null)
                {
                    packages.Add(item);
                    if (progressInfo != null)
                        progressInfo.SetText(
                        MessageFormatter.Format(string.Format(Resources.PROCESSINGPACKAGE, item.Name, Version)));
                    LoadAdditionalProperties(item, passwordProvider);
                }
            }

            // Keeps only items that still have a match in the source list; i moves on only when
            // the item stays, so removing one does not skip the next.
            for (int i = 0; i < packages.Count;)
            {
                if (FindPackageInList(packages[i], sourcePackages) == null)
                    packages.RemoveAt(i);
                else
                    i++;
            }

            return packages;
        }

        /// <summary>
        /// Returns the raw list from a new SsisPackagesList, with no deduplication and no
        /// properties loaded.
        /// </summary>
        internal override PackagesListItemList LoadPackagesList()
        {
            SsisPackagesList list = new SsisPackagesList(this);
            return list.GetPackagesList();
        }

        internal override void LoadSinglePackageInformation(IPackagePasswordProvider passwordProvider, PackagesListItem singlePackage)
        {
            LoadAdditionalProperties(singlePackage, passwordProvider);
        }

        /// <summary>
        /// Invokes LoadFromDtsServer on the engine's application object by reflection with the
        /// package path, this server's name and a null third argument, and returns the package as
        /// an untyped object.
        /// </summary>
        private object LoadDtsPackage(PackagesListItem item)
        {
            return SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(Version).ApplicationType,
                this.SsisEngine.GetApplication(),
                "LoadFromDtsServer", new object[] { item.PackagePath, ServerName, null }, true);
        }
    }
}
