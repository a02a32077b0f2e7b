namespace SelsaRen.Common.SsisLoader
{
    #region Using Directives
    using SelsaRen.Common.SsisLoader.Connections;
    using SelsaRen.Common.SsisLoader.Properties;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    #endregion
    /// <summary>
    /// Lists the packages available on an SSIS catalog server
    /// </summary>
    internal class SsisDbCataloglPackagesList
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">Database connection</param>
        public SsisDbCataloglPackagesList(SsisDbCatalogConnection connection)
        {
            Connection = connection;
        }

        #region Private Properties

        /// <summary>
        /// Gets or sets the connection.
        /// </summary>
        /// <value>
        /// The connection.
        /// </value>
        private SsisDbCatalogConnection Connection { get; set; }

        #endregion

        #region Get PackagesList
        /// <summary>
        /// Gets the list of Packages available at the provided server and database
        /// </summary>
        /// <returns></returns>
        public PackagesListItemList GetPackagesList()
        {
            try
            {
                return GetPackagesFromServer();
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrow so that a real thread abort is not hidden
                throw;
            }
            catch (SsisPackageComparisonEngineException)
            {
                // Errors already of the comparison type are rethrown as they are, so they are not
                // wrapped a second time as a loading fault.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure becomes a LoadingFault that names the server. The message is
                // formatted with the invariant culture so it does not change with locale.
                var exception = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, string.Format(CultureInfo.InvariantCulture, Resources.GETPACKAGESLISTERROR, Connection.ServerName), ex);
                throw exception;
            }
        }

        /// <summary>
        /// Gets packages from the source server
        /// </summary>
        /// <returns>All packages from the server</returns>
        public PackagesListItemList GetPackagesFromServer()
        {
            // Builds the SSIS application object for the connection's version.
            object app = SsisLibraryManager.CreateInstance(SsisLibraryManager.GetInstance(Connection.Version).ApplicationType);

            PackagesListItemList packages = new PackagesListItemList();

            GetPackagesFromSpecifiedSqlServer(app, packages);

            return packages;
        }

        /// <summary>
        /// Gets the packages for a specified server
        /// </summary>
        /// <param name="app">Ssis application</param>
        /// <param name="list">Packages list</param>
        private void GetPackagesFromSpecifiedSqlServer(object app, ICollection<PackagesListItem> list)
        {
            // With no connection the list stays empty rather than failing.
            if (Connection == null) return;

            // A null dictionary also yields an empty list; each entry adds one item.
            if (Connection.PackagePathsDictionary != null)
            {
                foreach (var packagePath in Connection.PackagePathsDictionary)
                {
                    var packagesListItem = new SsisPackagesListItem(StorageType.MsSql, packagePath.Key);

                    packagesListItem.ServerName = Connection.ServerName;
                    // The key goes in PackagePath first so LoadAdditionalProperties reads details
                    // from that path; it is swapped for the dictionary value only after the load.
                    packagesListItem.PackagePath = packagePath.Key;

                    SsisFileReaderConnection.LoadAdditionalProperties(packagesListItem);
                    // Overwritten after loading, so each listed item carries the dictionary value,
                    // not the key used to load its details.
                    packagesListItem.PackagePath = packagePath.Value;
                    list.Add(packagesListItem);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Loads various helper resources.
    /// </summary>
    public class ResourcesHelper
    {
        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private ResourcesHelper()
        {
        }

        /// <summary>
        /// Gets the stream with provided resource
        /// </summary>
        /// <param name="resource">Requested resource name</param>
        /// <returns>Resource stream</returns>
        public static Stream GetEmbeddedResource(string resource)
        {
            // GetCallingAssembly resolves to the caller's assembly, so the resource is looked up
            // there, not in this library. The result is null when the name is not found.
            return System.Reflection.Assembly.GetCallingAssembly().GetManifestResourceStream(resource);
        }

        /// <summary>
        /// Gets the common embedded resource.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <returns></returns>
        public static Stream GetCommonEmbeddedResource(string resource)
        {
            // Always looks in this library's own assembly, whoever the caller is.
            return System.Reflection.Assembly.GetAssembly(typeof(ResourcesHelper)).GetManifestResourceStream(resource);
        }
    }
}
