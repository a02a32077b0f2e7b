/*
 * Base for SSIS package data sources. It holds the package entries read from a snapshot, picks the
 * enabled ones and drives a PackageCompare instance to load their metadata. InitializeDatasource
 * clears state, lets the subclass connect, reloads metadata, then builds Packages and the cached
 * list items. InitializePackage and FinalizePackage load and release one package by path, and
 * FinalizeDatasource drops the connection and both lists. Load failures go to
 * DocumentGenerator.AddError instead of being thrown, except a package missing from the cache.
 */
using SelsaRen.Common.Documenter.Exceptions;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.Ssis;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SsisLoader;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Security.Permissions;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    internal abstract class SsisDataSource : DataSource, IPackagePasswordProvider
    {
        /// <summary>
        /// One package entry from the snapshot: its path, checked state and password.
        /// </summary>
        protected class PackageFile
        {
            #region Properties

            public string FileName { get; set; }

            public bool IsChecked { get; set; }

            public string Password { get; set; }

            #endregion
        }

        public List<SsisPackage> Packages { get; } = new List<SsisPackage>();

        protected readonly List<PackageFile> files = new List<PackageFile>();
        /// <summary>
        /// Chooses which files count as enabled; see IsFileEnabled.
        /// </summary>
        protected bool useChecked;

        /// <summary>
        /// Metadata items from the last InitializeDatasource, searched by path in FindPackageInfo.
        /// </summary>
        private readonly PackagesListItemList packageInfos = new PackagesListItemList();

        protected PackageCompare packageCompare = new PackageCompare();

        [SecurityPermission(SecurityAction.LinkDemand)]
        protected SsisDataSource()
        {
            Logger.Trace("+ {0}", nameof(SsisDataSource) + ".packageCompare.Initialize");
            packageCompare.Initialize();
            Logger.Trace("- {0}", nameof(SsisDataSource) + ".packageCompare.Initialize");

            Logger.Trace("+ {0}", nameof(SsisDataSource) + ".packageCompare.PackagePasswordProvider");
            // Registers this instance, so PackageCompare asks GetPassword for package passwords.
            packageCompare.PackagePasswordProvider = this;
            Logger.Trace("- {0}", nameof(SsisDataSource) + ".packageCompare.PackagePasswordProvider");
        }

        /// <summary>
        /// Gets the packages count.
        /// </summary>
        /// <value>The packages count.</value>
        internal int PackagesCount => files.Count;

        /// <summary>
        /// The connection and storage type are ignored; only the path selects the password.
        /// </summary>
        public string GetPassword(Connection connection, StorageType storageType, string path)
        {
            return GetPackagePassword(path);
        }

        /// <summary>
        /// A file is enabled when its checked state matches useChecked: with useChecked true only
        /// checked files are used, with it false only unchecked ones.
        /// </summary>
        protected bool IsFileEnabled(PackageFile file)
        {
            return useChecked == file.IsChecked;
        }

        internal override GetConnectionOptions GetConnectionOptionsEvent { get; set; }

        /// <summary>
        /// Reloads the packages' metadata.
        /// </summary>
        /// <returns></returns>
        virtual protected IEnumerable<PackagesListItem> ReloadPackageMetadata()
        {
            // Base version: fetches the matching list items, then reloads metadata for each one
            // separately.
            var items = GetPackageListItems();

            foreach (var packagesListItem in items)
            {
                packageCompare.ReloadPackageMetadata(false, true, packagesListItem);
            }

            return items;
        }

        internal override void FinalizeDatasource()
        {
            Logger.Trace("+ {0}", nameof(FinalizeDatasource) + ".packageCompare.ClearConnection");
            packageCompare.ClearConnection();
            Logger.Trace("- {0}", nameof(FinalizeDatasource) + ".packageCompare.ClearConnection");

            // The file list is kept, so the source can be initialized again.
            Packages.Clear();
            packageInfos.Clear();
        }

        internal void FinalizePackage(SsisPackage package)
        {
            package.SetElement(null);

            // A package whose path is not cached only has its element cleared.
            var packageInfo = FindPackageInfo(package.PackagePath);
            if (packageInfo != null)
            {
                // Drops the loaded package and marks the item as not loaded, with no password
                // error.
                packageInfo.SetPackage(null, default(SsisVersion));
                packageInfo.PackageVersion = null;

                packageInfo.Loaded = false;
                packageInfo.WrongPassword = false;
            }
        }

        internal string GetPackagePassword(string path)
        {
            var pkg = FindPackageFile(path);

            // The log shows null, none for an empty password, or asterisks, never the password
            // itself.
            Logger.Trace("= GetPackagePassword: file = \"{0}\"; password = {1}", path, (pkg == null || pkg.Password == null ? "null" : (pkg.Password.Length == 0 ? "none" : "***")));

            // A found entry returns its Password, which may be null; an unknown path returns an
            // empty string.
            if (pkg != null)
                return pkg.Password;

            return string.Empty;
        }

        /// <summary>
        /// Initializes the datasource.
        /// </summary>
        internal override void InitializeDatasource(DocumentGenerator generator)
        {
            // Cleared first, so a failure below leaves Packages empty or partly filled.
            Packages.Clear();

            try
            {
                Logger.Trace("+ {0}", nameof(InitializeDatasource) + ".packageCompare.ClearConnection");
                packageCompare.ClearConnection();
                Logger.Trace("- {0}", nameof(InitializeDatasource) + ".packageCompare.ClearConnection");

                // The subclass connects here, before any metadata is reloaded.
                InitializeConnection();

                Logger.Trace("+ {0}", nameof(InitializeDatasource) + ".packageCompare.ReloadPackageMetadata");
                var items = ReloadPackageMetadata();
                Logger.Trace("- {0}", nameof(InitializeDatasource) + ".packageCompare.ReloadPackageMetadata");

                int i = 1;
                foreach (var file in files)
                {
                    if (!IsFileEnabled(file)) continue;

                    // Keys are consecutive numbers over enabled files only: with files A
                    // (checked), B (unchecked) and C (checked) and useChecked true, A gets "1" and
                    // C gets "2".
                    var key = string.Format(CultureInfo.InvariantCulture, "{0}", i++);
                    Packages.Add(new SsisPackage(file.FileName, key));
                }

                // The cache is replaced only after all packages were added; on an exception it
                // keeps its previous items.
                packageInfos.Clear();
                packageInfos.AddRange(items);
            }
            catch (Exception e)
            {
                // Throwing and catching the wrapper gives it a stack trace; it is then recorded
                // rather than rethrown, so the caller continues.
                SsisPackageSourceException _e = null;
                try
                {
                    throw new SsisPackageSourceException(e.Message, e);
                }
                catch (SsisPackageSourceException ex)
                {
                    _e = ex;
                }

                DocumentGenerator.AddError(_e);
            }
        }

        /// <summary>
        /// Implemented by each subclass to connect packageCompare to its storage.
        /// </summary>
        internal abstract void InitializeConnection();

        internal void InitializePackage(SsisPackage package)
        {
            var packageInfo = FindPackageInfo(package.PackagePath);
            if (packageInfo != null)
            {
                Logger.Trace("+ " + nameof(InitializePackage) + ".packageCompare.ReloadPackageMetadata");

                // The result is only logged; the package element is set from PackageVersion either
                // way.
                var ok = packageCompare.ReloadPackageMetadata(true, true, packageInfo);

                Logger.Trace("- " + nameof(InitializePackage) + ".packageCompare.ReloadPackageMetadata: result = {0}", ok);

                package.SetElement(packageInfo.PackageVersion);
                
                Logger.Trace("+ " + nameof(InitializePackage) + ".package.Source");
                // A failure reading Source is recorded through DocumentGenerator.AddError and does
                // not stop this method.
                try
                {
                    package.Source = packageInfo.Source;
                }
                catch (Exception e)
                {
                    SsisPackageSourceException _e = null;
                    try
                    {
                        throw new SsisPackageSourceException(e.Message, e);
                    }
                    catch (SsisPackageSourceException ex)
                    {
                        _e = ex;
                    }

                    DocumentGenerator.AddError(_e);
                }
                Logger.Trace("- " + nameof(InitializePackage) + ".package.Source");
            }
            else
            {
                // Unlike the other failures, a path missing from the cache is thrown to the
                // caller.
                throw new PackageNotFoundException(Resources.ERROR_SSIS_PACKAGE_NOT_FOUND, null, package.PackagePath);
            }
        }

        private PackageFile FindPackageFile(string packagePath)
        {
            foreach (var file in files)
            {
                // Paths match by exact, case-sensitive comparison, and the first match wins.
                if (file.FileName == packagePath)
                    return file;
            }

            return null;
        }

        private SsisPackagesListItem FindPackageInfo(string packagePath)
        {
            Logger.Trace("+ FindPackageInfo: packagePath = \"{0}\"", packagePath);

            foreach (var item in packageInfos)
            {
                if (item.PackagePath == packagePath)
                {
                    Logger.Trace($"- FindPackageInfo: SUCCESS");
                    // An item of another list-item type yields null, the same as no match.
                    return item as SsisPackagesListItem;
                }
            }

            Logger.Trace($"- FindPackageInfo: FAILED");
            return null;
        }

        private IEnumerable<PackagesListItem> GetPackageListItems()
        {
            var list = new List<PackagesListItem>();

            // Fetches the package list before BackgroundLoadingPackagesList is read.
            packageCompare.GetPackagesList();
            var items = packageCompare.BackgroundLoadingPackagesList;

            if (items.Count <= 0)
                return list;

            // The result follows the file order and holds at most one item per enabled file; files
            // with no listed package are left out.
            foreach (var file in files)
            {
                if (!IsFileEnabled(file)) continue;

                foreach (var item in items)
                {
                    if (file.FileName != item.PackagePath)
                        continue;

                    // Details are loaded only for items that are kept.
                    packageCompare.GetSinglePackageInformation(item);
                    list.Add(item);
                    break;
                }
            }

            return list;
        }

        private void SetFilter(string propertyName, bool enable)
        {
            Logger.Trace("+ SetFilter.packageCompare.Filter");

            if (packageCompare.Filter == null)
                return;

            if (!packageCompare.Filter.ElementTypeName.Equals("Package", System.StringComparison.Ordinal))
                return;

            if (!packageCompare.Filter.Contains(propertyName))
                return;

            packageCompare.Filter[propertyName].FilterValue = enable ? FilterValueType.Load : FilterValueType.DoNotLoad;

            Logger.Trace("- SetFilter.packageCompare.Filter");
        }

        public abstract string Key { get; }

        public abstract string Name { get; }
    }
}
