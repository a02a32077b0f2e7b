/*
 * Loads SSIS package metadata through a late-bound object model that SsisLibraryManager selects by
 * the connection's version. SsisEngine keeps one lazily created application object, and
 * SetupPackagePasswordIfNeeded writes a package password onto it. LoadPackageVersion reports
 * progress, stores a filter and an absolute deadline on the shared loading engine, then has
 * LoadVersion build a PackageVersion with storage, path, protection-level and server-name
 * properties. Disposing the engine disposes that loading engine.
 */
using System;
using System.IO;
using System.Net;
using SelsaRen.Common.SsisLoader.Prototypes;

namespace SelsaRen.Common.SsisLoader
{
    [Serializable]
    internal class SsisCompareInternalException : ApplicationException
    {
        public SsisCompareInternalException(string message, Exception innerException)
            : base(message, innerException) {}
    }

    public class SsisEngine : IDisposable
    {
        public const Int64 NTE_BAD_KEY_STATE = -2146893813L;

        private readonly Connection connection;
        /// <summary>
        /// Null until the first GetApplication call; after that, every caller shares the same
        /// application instance.
        /// </summary>
        private object application;
        private bool disposed;

        public SsisEngine(Connection connection)
        {
            this.connection = connection;
            // Created per connection version; this engine owns it and disposes it.
            LoadingEngine = new SsisElementLoadingEngine(connection.Version);
        }

        public SsisElementLoadingEngine LoadingEngine { get; }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public object GetApplication()
        {
            if (application == null)
                application = SsisLibraryManager.CreateInstance(SsisLibraryManager.GetInstance(
                    connection.Version).ApplicationType);

            return application;
        }

        /// <summary>
        /// A null provider, or a provider that returns null, still writes null to PackagePassword,
        /// but the caller receives an empty string.
        /// </summary>
        public String SetupPackagePasswordIfNeeded(IPackagePasswordProvider passwordProvider,
            StorageType storageType, String path)
        {
            var password = passwordProvider?.GetPassword(connection, storageType, path);
            var app = GetApplication();
            SsisLibraryManager.SetPropertyValue(SsisLibraryManager.GetInstance(connection.Version).
                ApplicationType, app, "PackagePassword", password, new object[0]);

            return (password ?? String.Empty);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag means repeated Dispose calls release LoadingEngine only once; a call with
            // disposing false does nothing.
            if (disposing && !disposed)
            {
                LoadingEngine.Dispose();
                disposed = true;
            }
        }

        internal PackageVersion LoadPackageVersion(
            PackagesListItem packageListItem,
            IProgressInfo progressInfo,
            Int32 reloadTimeout,
            ElementFilter filter)
        {
            var item = packageListItem as SsisPackagesListItem;
            // List items of another type, or items with no loaded package, give null instead of an
            // exception.
            if (item == null || item.Package == null)
                return null;

            var packageName = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(
                connection.Version).PackageType, item.Package, "Name", new object[0]);
            SetProgressText(progressInfo, String.Format(
                SelsaRen.Common.SSISLoader.Properties.Resources.LOADINGPACKAGE, (packageName == null ? String.Empty :
                packageName.ToString()), item.PackageFormatVersion));

            LoadingEngine.Filter = filter;
            // The deadline is absolute: a reloadTimeout of 5000 gives the current time plus five
            // seconds. The filter and deadline stay on the shared engine until they are set again.
            LoadingEngine.PackageLoadTimeOut = DateTime.Now + TimeSpan.FromMilliseconds(reloadTimeout);
            return LoadVersion(item, filter);
        }

        private static Boolean IsLocalHost(String host)
        {
            // Look for a known set of local host names.
            var localHosts = new[] { "localhost", ".", "127.0.0.1" };
            // The name comparison ignores case, so "LOCALHOST" matches.
            foreach (var item in localHosts)
                if (String.Compare(item, host, StringComparison.OrdinalIgnoreCase) == 0)
                    return true;

            // Check for an IP match.
            var addresses = Dns.GetHostAddresses(Dns.GetHostName());
            // This needs a DNS lookup, and a host counts as local when it equals any address of
            // this machine.
            foreach (var address in addresses)
                if (String.Compare(address.ToString(), host, true) == 0)
                    return true;

            return false;
        }

        private PackageVersion LoadVersion(SsisPackagesListItem item, ElementFilter filter)
        {
            var ver = item.PackageVersion;
            // A PackageVersion already on the item is returned unchanged; properties are added
            // only when a new one is built.
            if (ver == null)
            {
                ver = LoadingEngine.DtsPackageToPackageVersion(item.Package);
                if (item.VersionGUID != null)
                    ver.SetPropertyValue("VersionGUID", item.VersionGUID);
                ver.AddProperty("PackageStorageType", new Property(
                    "PackageStorageType", item.StorageType.GetTypeCode(), item.StorageType), filter);
                // File-system paths are made absolute against the current directory; other storage
                // types keep the path as given.
                ver.AddProperty("PackagePath", new Property("PackagePath", item.PackagePath.GetTypeCode(),
                    item.StorageType == StorageType.FileSystem ? Path.GetFullPath(item.PackagePath) :
                    item.PackagePath), filter);

                var protectionLevel = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(
                    connection.Version).PackageType, item.Package, "ProtectionLevel", new object[0]);
                // The protection level is an object from the loaded library, so its type code
                // comes from a reflective call.
                var typeCode = (TypeCode)SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(
                    connection.Version).DtsProtectionLevelType, protectionLevel, "GetTypeCode", new object[0], true);
                ver.AddProperty("ProtectionLevel", new Property("ProtectionLevel", typeCode, protectionLevel), filter);

                var serverName = item.ServerName;
                // Local aliases become this machine's DNS name, so one server is recorded the same
                // way however it was named. The type code still comes from the original
                // ServerName.
                if (IsLocalHost(serverName))
                    serverName = Dns.GetHostName();

                ver.AddProperty("PackageServerName", new Property(
                    "PackageServerName", item.ServerName.GetTypeCode(), serverName), filter);
            }

            return ver;
        }

        private static void SetProgressText(IProgressInfo progressInfo, String text)
        {
            // A null progressInfo skips reporting.
            if (progressInfo != null)
                progressInfo.SetText(MessageFormatter.Format(text));
        }
    }
}
