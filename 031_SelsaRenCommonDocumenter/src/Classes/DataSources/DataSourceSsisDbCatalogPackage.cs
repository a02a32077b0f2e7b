/*
 * Manages a data source made of SSIS packages in a SQL Server catalog. The source is read from or
 * written to project XML, packages are fetched through a shared PackageContainer, and each package
 * is mirrored into a Selection entity for the UI. State moves in a cycle: Load or
 * InitializeDataSource fills the container, RefreshSelection builds entities from it, and
 * CopyToProject copies checks and passwords back before Save or Update. Load records the checked
 * packages and their passwords in m_checkedPackagesOnLoad, and InitializeDataSource applies them
 * again after it fetches the real list from the server. CheckCorrectness sets an in-progress flag
 * so RefreshSelection does not reload the list while it runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.Worker;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Worker;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// Contains logic for working with ssis catalog packages data sources
    /// </summary>
    class DataSourceSsisDbCatalogPackage : DataSource
    {
        #region Fields (Private Const)
        /// <summary>
        /// Names of the XML elements and attributes that Load and Save share; both methods must use
        /// the same strings or saved projects stop loading.
        /// </summary>
        private const string XML_CHECKED = "Checked";
        private const string XML_LOGIN = "Login";
        private const string XML_PACKAGE = "Package";
        private const string XML_PASSWORD = "Password";
        private const string XML_PATH = "Path";
        private const string XML_PROPERTIES = "Properties";
        private const string XML_SERVER = "Server";
        private const string XML_SERVER_VERSION = "ServerVersion";
        private const string XML_STORE_ENCRYPTED_PASSWORD = "StoreEncryptedPassword";
        private const string XML_STORE_PACKAGE_PASSWORDS = "StorePackagePasswords";
        /// <summary>
        /// This holds the same attribute name as XML_STORE_ENCRYPTED_PASSWORD, so Load reads
        /// through this constant what Save writes through the other.
        /// </summary>
        private const string XML_STORE_PASSWORD = "StoreEncryptedPassword";
        private const string XML_TRUSTED_CONNECTION = "TrustedConnection";
        private const string XML_USE_CHECKED = "UseChecked";
        #endregion

        #region Fields (Private)
        /// <summary>
        /// Package paths that CheckCorrectness flagged as not loadable; RefreshSelection copies
        /// membership in this list into each entity's CannotBeLoaded flag, and each
        /// CheckCorrectness run empties it first.
        /// </summary>
        private readonly List<string> m_cannotBeLoaded = new List<string>();
        /// <summary>
        /// Path, password and checked state of each package read by Load, kept so
        /// InitializeDataSource can apply them to the package list it later fetches from the
        /// server.
        /// </summary>
        private readonly List<LoadedPackage> m_checkedPackagesOnLoad = new List<LoadedPackage>();
        /// <summary>
        /// True while CheckCorrectness runs; during that time RefreshSelection skips its server
        /// reload and only rebuilds entities.
        /// </summary>
        private bool m_checkCorrectnessInProgress;
        #endregion

        #region Properties (Public, Overridden, Override)

        /// <summary>
        /// Gets current version of this data source
        /// </summary>
        public override int Version
        {
            // Load parses only version 1; for any other stored version it sets Project and reads
            // nothing else.
            get { return 1; }
        }

        #endregion

        #region Constructors (Public)

        /// <summary>
        /// Creates new instance of DataSourceSsisDbCatalogPackage, adds it to specified project
        /// </summary>
        /// <param name="project"> Project to add to </param>
        public DataSourceSsisDbCatalogPackage(DocProject project)
        {
            this.Project = project;
        }

        /// <summary>
        /// Creates new instance of DataSourceSsisDbCatalogPackage from specified DocConnectionInfo
        /// </summary>
        /// <param name="dbInfo"> Connection information </param>
        public DataSourceSsisDbCatalogPackage(DocConnectionInfo dbInfo) : base(dbInfo)
        {   
            // Sets the catalog type on the connection info, whatever type the caller's info held.
            DbInfo.Type = SourceType.SSISDBCatalog;
        }

        /// <summary>
        /// Creates new instance of DataSourceSsisDbCatalogPackage
        /// </summary>
        public DataSourceSsisDbCatalogPackage()
        {
        }

        #endregion

        #region Properties (Public, Overridden)

        /// <summary>
        /// Gets data source type
        /// </summary>
        public override SourceType SourceType
        {
            // This is fixed and does not depend on DbInfo.Type.
            get { return SourceType.SSISDBCatalog; }
        }

        #endregion

        #region Properties (Public)

        /// <summary>
        /// Gets or sets reference to SSIS catalog packages
        /// </summary>
        public PackageContainer SsisPackageContainer { get; set; }

        #endregion

        #region Methods (Public, Overriden, Override)

        /// <summary>
        /// Checks connection to SQL Server using current connection setting
        /// </summary>
        /// <returns>Returns connection status</returns>
        public override ConnectionResult CheckConnection()
        {
            // Checked before any connection attempt: without Integration Services the result is
            // SsisNotInstalled and the source is marked disconnected without contacting SQL
            // Server.
            if (!PackageContainer.CheckIntegrationServiceInstalled())
            {
                this.DbInfo.Connected = false;

                return ConnectionResult.SsisNotInstalled;
            }

            // The test connects with a copy of the settings, and only the Connected flag is
            // written back to DbInfo.
            DocConnectionInfo tempCon = new DocConnectionInfo();
            tempCon.CopyFrom(this.DbInfo);
            MsSQLConnection con = new MsSQLConnection(tempCon);

            try
            {
                // Connect and close both take the DbMutex lock, so they run one at a time with any
                // other code that locks the same object.
                lock (DbMutex.Mutex)
                {
                    con.Connect();
                }
                this.DbInfo.Connected = true;

                return ConnectionResult.Ok;
            }
            catch
            {
                this.DbInfo.Connected = false;
                // Any failure to connect, whatever the cause, becomes RequestLogin so the caller
                // can ask for credentials again.
                return ConnectionResult.RequestLogin;
            }
            finally
            {
                lock (DbMutex.Mutex)
                {
                    // Runs after both success and failure, so the test connection is always
                    // closed.
                    con.CloseConnection();
                }
            }
        }


        /// <summary>
        /// Checks the correctness of this data source
        /// </summary>
        /// <returns> True if data source is correct, false otherwise.</returns>
        public override DataSourceErrorReport CheckCorrectness()
        {
            // Resets the state for this run; the flag stops any RefreshSelection call made during
            // the run from reloading the package list.
            this.m_cannotBeLoaded.Clear();
            this.m_checkCorrectnessInProgress = true;

            bool success = false;
            List<DataSourceCorrectnessReport> errReports = new List<DataSourceCorrectnessReport>();

            // One report gathers every failed package path, and it is added to errReports only
            // when the correctness test fails.
            DataSourceCorrectnessReport srvErrors = new DataSourceCorrectnessReport(
                this,
                DataSourceCorrectnessType.PackageLoadFailed,
                GuiStrings.PackagesInvalidCredentials + ":");

            if (Initialized)
            {
                // Pushes the current connection settings into the container and empties the
                // exclusion list first, so exclusions from an earlier run do not carry over.
                SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);

                SsisPackageContainer.Packages.ExceptDatabases.Clear();

                // On failure, FailedPackagePaths lists the packages that failed.
                if (!this.SsisPackageContainer.TestPackageCorrectness())
                {
                    // Only packages protected with a password keep one; the password of every
                    // other protection level is cleared. The success branch clears them the same
                    // way.
                    foreach (ShortPackageInfo pkg in this.SsisPackageContainer.Packages.Databases.Values)
                    {
                        if (pkg.EncryptionType != PackageProtection.EncryptAllWithPassword &&
                            pkg.EncryptionType != PackageProtection.EncryptSensitiveWithPassword)
                        {
                            pkg.Password = String.Empty;
                        }
                    }

                    foreach (string incorrect in this.SsisPackageContainer.FailedPackagePaths)
                    {
                        // Each item has the form [source name].path; for example, a source named
                        // Cat and a path P give [Cat].P.
                        srvErrors.ReportItems.Add(String.Format(CultureInfo.CurrentCulture, "[{0}].{1}", this.Name, incorrect));

                        // A failed path that AllDatabases does not contain is still reported, but
                        // it is neither excluded nor flagged.
                        if (this.SsisPackageContainer.Packages.AllDatabases.ContainsKey(incorrect))
                        {
                            // A failed package is excluded from documenting unless its level is
                            // EncryptSensitiveWithPassword or DontSaveSensitive.
                            if (this.SsisPackageContainer.Packages.AllDatabases[incorrect].EncryptionType != PackageProtection.EncryptSensitiveWithPassword
                                && this.SsisPackageContainer.Packages.AllDatabases[incorrect].EncryptionType != PackageProtection.DontSaveSensitive)
                            {
                                this.SsisPackageContainer.Packages.ExceptDatabases.Add(
                                    incorrect,
                                    this.SsisPackageContainer.Packages.AllDatabases[incorrect]);
                            }

                            // Packages protected by user key or DontSaveSensitive are
                            // flagged as cannot-be-loaded, and RefreshSelection shows that flag in
                            // the selection list.
                            if (this.SsisPackageContainer.Packages.AllDatabases[incorrect].EncryptionType == PackageProtection.EncryptSensitiveWithUserKey
                                || this.SsisPackageContainer.Packages.AllDatabases[incorrect].EncryptionType == PackageProtection.DontSaveSensitive)
                            {
                                // For example, a failed EncryptSensitiveWithUserKey package is
                                // both excluded above and flagged here, while a failed
                                // DontSaveSensitive package is only flagged.
                                this.m_cannotBeLoaded.Add(incorrect);
                            }
                        }
                    }

                    // Both branches set the count from Packages.Databases after the exclusions for
                    // this run are recorded.
                    ItemsForDocumentingCount = SsisPackageContainer.Packages.Databases.Count;
                    errReports.Add(srvErrors);
                    success = false;
                }
                else
                {
                    foreach (ShortPackageInfo pkg in SsisPackageContainer.Packages.Databases.Values)
                    {
                        if (pkg.EncryptionType != PackageProtection.EncryptAllWithPassword &&
                            pkg.EncryptionType != PackageProtection.EncryptSensitiveWithPassword)
                        {
                            pkg.Password = String.Empty;
                        }
                    }
                    ItemsForDocumentingCount = SsisPackageContainer.Packages.Databases.Count;
                    success = true;
                }
            }
            else
            {
                // When the source is not initialized, nothing is tested and the result is failure
                // with no report items; the entity update below still runs.
                success = false;
            }

            // Existing selection entities are updated in place rather than rebuilt, so encryption,
            // password and validation results reach the UI without a reload.
            foreach (ShortPackageInfo pkgInfo in SsisPackageContainer.Packages.AllDatabases.Values)
            {
                DatabaseEntity pkgEntity = null;

                foreach (DatabaseEntity pkgCmp in this.Selection.Items)
                {
                    // Entities are matched by file name only, not by full path; if several
                    // entities share a file name, the last one in the list is the one updated.
                    if (pkgCmp.Name == Path.GetFileName(pkgInfo.Name))
                    {
                        pkgEntity = pkgCmp;
                    }
                }

                if (pkgEntity != null)
                {
                    pkgEntity.Name = Path.GetFileName(pkgInfo.Name);
                    // CheckedDatabases is keyed by full path, so pkgInfo.Name is the key here, not
                    // the file name.
                    pkgEntity.Checked = SsisPackageContainer.Packages.CheckedDatabases.Contains(pkgInfo.Name);
                    pkgEntity.System = false;
                    pkgEntity.Encryption = pkgInfo.EncryptionType;
                    pkgEntity.Password = pkgInfo.Password;
                    pkgEntity.ValidationPassed = pkgInfo.PackageValidated;
                    pkgEntity.Path = pkgInfo.Name;
                    pkgEntity.Key = pkgInfo.Name;
                    pkgEntity.DatabaseType = false;
                }
            }

            // Cleared before returning so that later RefreshSelection calls reload from the server
            // again.
            this.m_checkCorrectnessInProgress = false;

            return new DataSourceErrorReport(success, errReports.AsReadOnly());
        }

        /// <summary>
        /// Copies all selected databases
        /// </summary>
        /// <returns> True if copying was successfull, false otherwise </returns>
        public override bool CopyToProject()
        {
            // CheckedDatabases is rebuilt from the selection: every entity whose key the container
            // knows copies its password into AllDatabases, checked entities are added once each,
            // and unknown keys are skipped.
            SsisPackageContainer.Packages.CheckedDatabases.Clear();

            foreach (DatabaseEntity item in Selection.Items)
            {
                if (SsisPackageContainer.Packages.AllDatabases.Contains(item.Key))
                {
                    // The password is copied whether or not the entity is checked.
                    SsisPackageContainer.Packages.AllDatabases[item.Key].Password = item.Password;

                    if (item.Checked && !SsisPackageContainer.Packages.CheckedDatabases.Contains(item.Key))
                    {
                        SsisPackageContainer.Packages.CheckedDatabases.Add(item.Key,
                            SsisPackageContainer.Packages.AllDatabases[item.Key]);
                    }
                }
            }

            SsisPackageContainer.Packages.StoreEncryptedPassword = Selection.StoreEncryptedPassword;
            SsisPackageContainer.Packages.UseChecked = Selection.UseChecked;

            return true;
        }

        /// <summary>
        /// Loads current data source from the given XML node
        /// </summary>
        /// <param name="project"> Reference to DocProject instance </param>
        /// <param name="element">XML node containing entire object</param>
        /// <param name="version">data source version</param>
        public override void Load(DocProject project, XmlNode element, int version)
        {
            this.Project = project;

            if (version == 1)
            {
                XmlNode properties = element.SelectSingleNode(XML_PROPERTIES);

                SsisPackageContainer = new PackageContainer(project.Options, false, true);

                // The StorePackagePasswords attribute sets the package-level flag, which is
                // separate from the connection's StoreEncryptedPassword read below.
                SsisPackageContainer.Packages.StoreEncryptedPassword = Convert.ToBoolean(properties.Attributes[XML_STORE_PACKAGE_PASSWORDS].Value, CultureInfo.InvariantCulture);
                SsisPackageContainer.Packages.UseChecked = Convert.ToBoolean(properties.Attributes[XML_USE_CHECKED].Value, CultureInfo.InvariantCulture);

                DocConnectionInfo connection = new DocConnectionInfo();

                connection.Type = SourceType.SSISDBCatalog;
                connection.ServerName = properties.Attributes[XML_SERVER].Value;
                connection.TrustedConnection = Convert.ToBoolean(properties.Attributes[XML_TRUSTED_CONNECTION].Value, CultureInfo.InvariantCulture);
                connection.Login = properties.Attributes[XML_LOGIN].Value;
                connection.StoreEncryptedPassword = Convert.ToBoolean(properties.Attributes[XML_STORE_PASSWORD].Value, CultureInfo.InvariantCulture);
                // If the password attribute is missing or cannot be decrypted, the exception is
                // swallowed and the connection password stays as the new DocConnectionInfo holds
                // it.
                try
                {
                    connection.Password = Crypto.Decrypt(properties.Attributes[XML_PASSWORD].Value);
                }
                catch
                {
                }

                SsisPackageContainer.ServerInfo.CopyFrom(connection);

                foreach (XmlNode node in element.SelectNodes(XML_PACKAGE))
                {
                    string path = node.Attributes[XML_PATH].Value;
                    string password = String.Empty;

                    // If decryption fails, the package password stays empty.
                    try
                    {
                        password = Crypto.Decrypt(node.Attributes[XML_PASSWORD].Value);
                    }
                    catch
                    {
                    }

                    bool check = Convert.ToBoolean(node.Attributes[XML_CHECKED].Value, CultureInfo.InvariantCulture);

                    // For a duplicate path the first node wins; later duplicates are skipped
                    // entirely, checked state included.
                    if (!SsisPackageContainer.Packages.AllDatabases.ContainsKey(path))
                    {
                        // The real protection level is only known once the server is queried, so
                        // DontSaveSensitive is the starting level; the checked copy is a separate
                        // ShortPackageInfo instance.
                        SsisPackageContainer.Packages.AllDatabases.Add(path, new ShortPackageInfo(path, password, PackageProtection.DontSaveSensitive));

                        if (check)
                        {
                            SsisPackageContainer.Packages.CheckedDatabases.Add(path,
                                new ShortPackageInfo(path, password, PackageProtection.DontSaveSensitive));
                        }

                        // InitializeDataSource applies this record again after the container's
                        // list is fetched from the server.
                        m_checkedPackagesOnLoad.Add(new LoadedPackage(path, password, check));
                    }
                }

                project.SsisDbCatalogPackages.Add(SsisPackageContainer);

                // The loaded connection replaces DbInfo and is marked connected and initialized
                // without contacting the server, so RefreshSelection tries a reload; if that
                // throws, both flags go back to false.
                DbInfo = connection;
                DbInfo.Type = SourceType.SSISDBCatalog;
                DbInfo.Connected = true;
                Initialized = true;
                RefreshSelection();
            }
        }

        /// <summary>
        /// Refreshes this data source
        /// </summary>
        /// <returns> True if data source is correct, false otherwise. </returns>
        public override bool RefreshSelection()
        {
            bool success = true;

            // The reload is skipped when there is no container, when the source is not
            // initialized, or while CheckCorrectness runs; entities are rebuilt from the current
            // AllDatabases in every case.
            if (SsisPackageContainer != null && Initialized && !m_checkCorrectnessInProgress)
            {
                SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);

                try
                {
                    SsisPackageContainer.ReloadPackagesList(true);

                    DbInfo.Connected = true;
                }
                catch
                {
                    Initialized = false;
                    DbInfo.Connected = false;
                    // Copies the disconnected state back so the container's settings match DbInfo
                    // after a failed reload.
                    SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);

                    success = false;
                }
            }

            // Entities are rebuilt from scratch, so selection edits not yet copied by
            // CopyToProject are lost; for this reason Update calls CopyToProject before it
            // refreshes.
            Selection.Items.Clear();

            foreach (ShortPackageInfo database in SsisPackageContainer.Packages.AllDatabases.Values)
            {
                DatabaseEntity dbCmp = new DatabaseEntity();

                dbCmp.SourceType = SourceType.SSISDBCatalog;
                // The display name is the file name, while Path and Key keep the full path; for
                // example, \Proj\A\Load.dtsx gives the name Load.dtsx and the FolderPath \Proj\A.
                dbCmp.Name = Path.GetFileName(database.Name);
                dbCmp.Checked = SsisPackageContainer.Packages.CheckedDatabases.Contains(database.Name);
                dbCmp.CannotBeLoaded = this.m_cannotBeLoaded.Contains(database.Name);
                dbCmp.System = false;
                dbCmp.ValidationPassed = database.PackageValidated;
                dbCmp.Encryption = database.EncryptionType;
                dbCmp.Password = database.Password;
                dbCmp.Path = database.Name;
                dbCmp.FolderPath = Path.GetDirectoryName(database.Name);
                dbCmp.Key = database.Name;
                dbCmp.DatabaseType = false;

                this.Selection.Items.Add(dbCmp);
            }

            Selection.StoreEncryptedPassword = SsisPackageContainer.Packages.StoreEncryptedPassword;
            Selection.UseChecked = SsisPackageContainer.Packages.UseChecked;

            return success;
        }

        /// <summary>
        /// Writes data source to specified element
        /// </summary>
        /// <param name="document"> Reference to XmlDocument instance </param>
        /// <param name="parent"> Element where to write </param>
        public override void Save(XmlDocument document, XmlElement parent)
        {
            // Copies the selection into the container first, so the file holds the dialog's latest
            // checks and passwords.
            CopyToProject();

            XmlElement properties = document.CreateElement(XML_PROPERTIES);

            properties.SetAttribute(XML_STORE_PACKAGE_PASSWORDS, SsisPackageContainer.Packages.StoreEncryptedPassword.ToString());
            properties.SetAttribute(XML_USE_CHECKED, SsisPackageContainer.Packages.UseChecked.ToString());
            properties.SetAttribute(XML_TRUSTED_CONNECTION, SsisPackageContainer.ServerInfo.TrustedConnection.ToString());
            properties.SetAttribute(XML_STORE_ENCRYPTED_PASSWORD, 
                SsisPackageContainer.ServerInfo.StoreEncryptedPassword.ToString());
            
            // The server password is written encrypted only when the connection's
            // StoreEncryptedPassword is set; otherwise the attribute is empty.
            string password =
                    SsisPackageContainer.ServerInfo.StoreEncryptedPassword
                        ? Crypto.Encrypt(SsisPackageContainer.ServerInfo.Password)
                        : String.Empty;
            properties.SetAttribute(XML_PASSWORD, password);
            properties.SetAttribute(XML_LOGIN, SsisPackageContainer.ServerInfo.Login);
            properties.SetAttribute(XML_SERVER, SsisPackageContainer.ServerInfo.ServerName);

            parent.AppendChild(properties);

            //Save all packages, to save also failed to load
            foreach (ShortPackageInfo package in SsisPackageContainer.Packages.AllDatabases.Values)
            {
                XmlElement element = document.CreateElement(XML_PACKAGE);

                element.SetAttribute(XML_PATH, package.Name);
                // Package passwords depend on the package-level flag, which is independent of the
                // connection's password flag.
                element.SetAttribute(
                    XML_PASSWORD,
                    SsisPackageContainer.Packages.StoreEncryptedPassword
                        ? Crypto.Encrypt(package.Password)
                        : String.Empty);
                // Written with bool.ToString, which Convert.ToBoolean in Load parses back.
                element.SetAttribute(XML_CHECKED, SsisPackageContainer.Packages.CheckedDatabases.Contains(package.Name).ToString());
                
                parent.AppendChild(element);
            }
        }

        /// <summary>
        /// Shutdown this datasource.
        /// </summary>
        public override void Shutdown()
        {
            // Empties both package sets and removes the container from the project, so it is no
            // longer part of the project's catalog packages.
            this.SsisPackageContainer.Packages.AllDatabases.Clear();
            this.SsisPackageContainer.Packages.CheckedDatabases.Clear();

            this.Project.SsisDbCatalogPackages.Remove(SsisPackageContainer);
        }

        /// <summary>
        /// Updates data source with specified connection filters
        /// </summary>
        /// <param name="dbInfo"> Connection information </param>
        public override void Update(DocConnectionInfo dbInfo)
        {
            // Copies the selection back first so checks and passwords survive the RefreshSelection
            // at the end.
            CopyToProject();

            // The result of UpdateDataSourceChanges is not checked here; the new settings are
            // applied whatever it returns.
            this.Project.UpdateDataSourceChanges(DbInfo, dbInfo);
            DbInfo.CopyFrom(dbInfo);
            // The container gets the same settings as DbInfo so the refresh below uses the new
            // connection.
            SsisPackageContainer.ServerInfo.CopyFrom(dbInfo);
            RefreshSelection();
        }

        #endregion

        #region Methods (Protected, Override)

        /// <summary>
        /// Lazyly initializes this data source
        /// </summary>
        protected override void InitializeDataSource(DocProject project)
        {
            this.Project = project;

            // Reuses the container that Load created, if there is one.
            if (SsisPackageContainer == null)
            {
                SsisPackageContainer = new PackageContainer(project.Options, false, true);
            }

            // Guards against adding the container twice, because Load has already added it to the
            // project.
            if (!project.SsisDbCatalogPackages.Contains(SsisPackageContainer))
            {
                project.SsisDbCatalogPackages.Add(SsisPackageContainer);
            }

            SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);
            // Fetches the package list from the server using the settings copied above.
            SsisPackageContainer.LoadPackagesList();

            // The checked set is rebuilt only from the records that Load kept; with no such
            // records, no package is checked.
            SsisPackageContainer.Packages.CheckedDatabases.Clear();

            foreach (string pkg in SsisPackageContainer.Packages.AllDatabases.Keys)
            {
                foreach (LoadedPackage checkedPackage in m_checkedPackagesOnLoad)
                {
                    // Both names are lowercased with the current culture; if several saved records
                    // match one package, the last match's password stays, while the first checked
                    // match adds the package.
                    if (checkedPackage.Name.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture) == pkg.ToLower(CultureInfo.CurrentCulture))
                    {
                        SsisPackageContainer.Packages.AllDatabases[pkg].Password = checkedPackage.Password;

                        if (checkedPackage.PackageChecked
                            && !SsisPackageContainer.Packages.CheckedDatabases.ContainsKey(pkg))
                        {
                            SsisPackageContainer.Packages.CheckedDatabases.Add(pkg, SsisPackageContainer.Packages.AllDatabases[pkg]);
                        }
                    }
                }
            }

            // Rebuilds the selection entities from the list that was just fetched.
            RefreshSelection();
        }

        #endregion
    }
}
