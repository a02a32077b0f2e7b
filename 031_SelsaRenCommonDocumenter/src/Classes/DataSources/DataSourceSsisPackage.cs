/*
 * Connects the documenter's data-source model to SSIS packages on a server. A PackageContainer
 * holds the server's package lists (AllDatabases, CheckedDatabases and ExceptDatabases), and
 * Selection.Items mirrors AllDatabases as DatabaseEntity rows for the UI. The usual path is: the
 * project XML or a name/password list is loaded into the container and into
 * m_checkedPackagesOnLoad; InitializeDataSource reloads the server list and reapplies the
 * remembered passwords and checks; RefreshSelection rebuilds Selection from the container.
 * CopyToProject writes Selection edits back, and Save writes the container to XML.
 * CheckCorrectness records packages that failed to load and refreshes the matching Selection rows
 * in place.
 */
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Misc;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// Defines a data source for SSIS packages
    /// </summary>
	public class DataSourceSsisPackage : DataSource
	{
        #region XML node names
        
        /// <summary>
        /// 'Checked' XML node name
        /// </summary>
        private const string XML_CHECKED = @"Checked";

        /// <summary>
        /// 'ForceSqlServer2008' XML node name
        /// </summary>
        private const string XML_FORCE_SQL_2008 = @"ForceSqlServer2008";

        /// <summary>
        /// 'Package' XML node name
        /// </summary>
        private const string XML_PACKAGE = @"Package";

        /// <summary>
        /// 'Password' XML node name
        /// </summary>
        private const string XML_PASSWORD = @"Password";

        /// <summary>
        /// 'Path' XML node name
        /// </summary>
        private const string XML_PATH = @"Path";

        /// <summary>
        /// 'Properties' XML node name
        /// </summary>
        private const string XML_PROPERTIES = @"Properties";

        /// <summary>
        /// 'Server' XML node name
        /// </summary>
        private const string XML_SERVER = @"Server";

        /// <summary>
        /// 'SSIS version' XML node name
        /// </summary>
        private const string XML_SSIS_VERSION = @"SSISVersion";

        /// <summary>
        /// 'StorePackagePasswords' XML node name
        /// </summary>
        private const string XML_STORE_PACKAGE_PASSWORDS = @"StorePackagePasswords";

        /// <summary>
        /// 'UseChecked' XML node name
        /// </summary>
        private const string XML_USE_CHECKED = @"UseChecked";
        #endregion

        /// <summary>
        /// While true, RefreshSelection skips the server reload and only rebuilds Selection from
        /// the lists the container already holds. CheckCorrectness sets it for its own duration.
        /// </summary>
        private bool m_checkCorrectnessInProgress;

        /// <summary>
        /// Paths of packages that failed in the last CheckCorrectness and are encrypted with a user
        /// key. It is cleared at the start of every check, and RefreshSelection turns it into each
        /// entity's CannotBeLoaded flag.
        /// </summary>
        private readonly List<string> m_cannotBeLoaded = new List<string>();

        /// <summary>
        /// Packages remembered by either Load overload, with password and checked flag, so that
        /// InitializeDataSource can reapply them after the server list has been fetched.
        /// </summary>
        private readonly List<LoadedIntegrationPackage> m_checkedPackagesOnLoad = new List<LoadedIntegrationPackage>();

        /// <summary>
        /// Only stores the project; connection info is left to the base class or to a later Load.
        /// </summary>
        public DataSourceSsisPackage(DocProject project)
        {
            Project = project;
        }

        /// <summary>
        /// Passes the connection info to the base class, then forces its type to SSIS.
        /// </summary>
        public DataSourceSsisPackage(DocConnectionInfo dbInfo)
            : base(dbInfo)
        {
            DbInfo.Type = SourceType.SSIS;
        }

        /// <summary>
        /// Used when the data source is filled later by one of the Load overloads.
        /// </summary>
        public DataSourceSsisPackage()
        {
            // Nothing to do
        }

        /// <summary>
        /// Returns the live list, so callers that add to it change what InitializeDataSource
        /// reapplies.
        /// </summary>
        public ICollection<LoadedIntegrationPackage> CheckedPackagesOnLoad
        {
            get
            {
                return m_checkedPackagesOnLoad;
            }
        }

        /// <summary>
        /// Reports error while checking correctness
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Load only reads project data written with version 1.
        /// </summary>
        public override int Version
        {
            get;
        } = 1;

        /// <inheritdoc/>
        public override SourceType SourceType
        {
            get
            {
                return SourceType.SSIS;
            }
        }

        /// <summary>
        /// The same container instance is registered in project.SsisServices by Load and
        /// InitializeDataSource, and Shutdown removes it.
        /// </summary>
        public PackageContainer SsisPackageContainer { get; set; }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "In SSIS any database server specified in SSIS package connection information can not be reached.")]
        public override ConnectionResult CheckConnection()
        {
            // Without SSIS installed, the method returns before touching the server. Otherwise it
            // uses the existing container, or a throwaway one aimed at DbInfo.ServerName, and a
            // successful package-list load counts as connected.
            if (!PackageContainer.CheckIntegrationServiceInstalled())
            {
                DbInfo.Connected = false;
                return ConnectionResult.SsisNotInstalled;
            }

            // Create a SSIS packages
            PackageContainer packageContainer = (SsisPackageContainer != null)
                                          ? SsisPackageContainer
                                          : new PackageContainer(null, true, false) {
                                              ServerInfo = {
                                                               ServerName = DbInfo.ServerName
                                                           }
                                          };

            // A false result and any exception both map to RequestLogin, so the caller treats
            // every failure as a credentials problem.
            try
            {
                DbInfo.Connected = packageContainer.LoadPackagesList();
                if (DbInfo.Connected)
                {
                    return ConnectionResult.Ok;
                }
                return ConnectionResult.RequestLogin;
            }
            catch (Exception)
            {
                DbInfo.Connected = false;
                return ConnectionResult.RequestLogin;
            }
        }

        /// <inheritdoc/>
        public override DataSourceErrorReport CheckCorrectness()
        {
            // Starts each check with no user-key failures, so RefreshSelection only flags packages
            // that failed this time.
            m_cannotBeLoaded.Clear();

            m_checkCorrectnessInProgress = true;

            bool correct = false;
            // This list receives at most one report, the incorrect-credentials one, and only when
            // TestPackageCorrectness returns false.
            List<DataSourceCorrectnessReport> errorReports = new List<DataSourceCorrectnessReport>();

            // Store all packages which cannot be loaded due to incorrect credentials specified
            DataSourceCorrectnessReport dataSourceCorrectnessReportIncorrectCreds = new DataSourceCorrectnessReport(
                this,
                DataSourceCorrectnessType.PackageLoadFailed,
                GuiStrings.PackagesInvalidCredentials + @":");

            // Mark database entities which can't be documented
            if (Initialized)
            {
				//encrypted packages that cannot be loaded are not filtered from the list, they are shown in the UI but not documented
                SsisPackageContainer.Packages.ExceptDatabases.Clear();

                // Both branches clear the password of any package not protected by a password.
                // Only EncryptSensitiveWithPassword and EncryptAllWithPassword packages keep
                // theirs.
                if (!SsisPackageContainer.TestPackageCorrectness())
                {
                    foreach (ShortPackageInfo spi in SsisPackageContainer.Packages.Databases.Values)
                    {
                        if (spi.EncryptionType != SelsaRen.Common.SsisLoader.PackageProtection.EncryptSensitiveWithPassword
                            && spi.EncryptionType != SelsaRen.Common.SsisLoader.PackageProtection.EncryptAllWithPassword)
                        {
                            spi.Password = string.Empty;
                        }
                    }
                    // Each failed path becomes one report line. For example, data source "Prod"
                    // and path "\Sales\Load.dtsx" give "[Prod].\Sales\Load.dtsx".
                    foreach (string packagePath in SsisPackageContainer.FailedPackagePaths)
                    {
                        dataSourceCorrectnessReportIncorrectCreds.ReportItems.Add(string.Format(CultureInfo.CurrentCulture, "[{0}].{1}", Name, packagePath));

                        if (SsisPackageContainer.Packages.AllDatabases.ContainsKey(packagePath))
                        {
                            // A failed package joins ExceptDatabases unless its whole content is
                            // encrypted, whether by password or by user key.
                            if (SsisPackageContainer.Packages.AllDatabases[packagePath].EncryptionType != SelsaRen.Common.SsisLoader.PackageProtection.EncryptAllWithPassword
                                && SsisPackageContainer.Packages.AllDatabases[packagePath].EncryptionType != SelsaRen.Common.SsisLoader.PackageProtection.EncryptAllWithUserKey)
                            {
                                SsisPackageContainer.Packages.ExceptDatabases.Add(packagePath, SsisPackageContainer.Packages.AllDatabases[packagePath]);
                            }

                            //Refresh encrypted and invalid packages that cannot be loaded
                            ShortPackageInfo packageToReload = SsisPackageContainer.Packages.AllDatabases[packagePath];
                            // Only the user-key protection levels are remembered here. They are
                            // the ones RefreshSelection shows as CannotBeLoaded.
                            if (packageToReload.EncryptionType == SelsaRen.Common.SsisLoader.PackageProtection.EncryptSensitiveWithUserKey
                                || packageToReload.EncryptionType == SelsaRen.Common.SsisLoader.PackageProtection.EncryptAllWithUserKey)
                            {
                                m_cannotBeLoaded.Add(packagePath);
                            }
                        }
                    }

                    // The count is taken after ExceptDatabases has been filled for this check.
                    ItemsForDocumentingCount = SsisPackageContainer.Packages.Databases.Count;
                    errorReports.Add(dataSourceCorrectnessReportIncorrectCreds);
                    correct = false;
                }
                else
                {
                    foreach (ShortPackageInfo spi in SsisPackageContainer.Packages.Databases.Values)
                    {
                        if (spi.EncryptionType != SelsaRen.Common.SsisLoader.PackageProtection.EncryptSensitiveWithPassword
                            && spi.EncryptionType != SelsaRen.Common.SsisLoader.PackageProtection.EncryptAllWithPassword)
                        {
                            spi.Password = string.Empty;
                        }
                    }
                    ItemsForDocumentingCount = SsisPackageContainer.Packages.Databases.Count;
                    correct = true;
                }
            }
            else
            {
                // An uninitialized source is reported as incorrect without any report items.
                correct = false;
            }

            //Check if there are any changes regarding the selection 
            //Activity : connection to packages which were encrypted and now there is no longer encryption

            foreach (ShortPackageInfo packageInfo in SsisPackageContainer.Packages.AllDatabases.Values)
            {
                // An entity matches when its name equals the file-name part of the package path.
                // For example, "\Sales\Load.dtsx" matches "Load.dtsx". If several entities match,
                // the last one wins.
                DatabaseEntity dbEntity = null;
                foreach (DatabaseEntity dataSourceEntity in Selection.Items)
                {
                    if (dataSourceEntity.Name == Path.GetFileName(packageInfo.Name))
                    {
                        dbEntity = dataSourceEntity;
                    }
                }
                if (dbEntity != null)
                {
                    // Existing rows are updated in place, so encryption, password and validation
                    // changes found during the check reach the UI without rebuilding Selection.
                    dbEntity.Name = Path.GetFileName(packageInfo.Name);
                    dbEntity.Checked = SsisPackageContainer.Packages.CheckedDatabases.Contains(packageInfo.Name);
                    dbEntity.System = false;
                    dbEntity.Encryption = packageInfo.EncryptionType;
                    dbEntity.Password = packageInfo.Password;
                    dbEntity.ValidationPassed = packageInfo.PackageValidated;
                    dbEntity.Path = packageInfo.Name;
                    dbEntity.Key = packageInfo.Name;
                    dbEntity.DatabaseType = false;
                }
            }

            // Cleared before returning so later RefreshSelection calls reload from the server
            // again.
            m_checkCorrectnessInProgress = false;

            // Correct is true only when the source is initialized and every package passed
            // TestPackageCorrectness.
            return new DataSourceErrorReport(correct, errorReports.AsReadOnly());
        }

        /// <inheritdoc/>
        public override bool CopyToProject()
        {
            // CheckedDatabases is rebuilt from scratch, so only entities that are currently
            // checked remain in it.
            SsisPackageContainer.Packages.CheckedDatabases.Clear();
            foreach (DatabaseEntity dbEntity in Selection.Items)
            {
                // Entities are found by Key, the full package path. Keys unknown to the container
                // are skipped, and known ones get their password copied back whether checked or
                // not.
                if (SsisPackageContainer.Packages.AllDatabases.Contains(dbEntity.Key))
                {
                    SsisPackageContainer.Packages.AllDatabases[dbEntity.Key].Password = dbEntity.Password;
                    if (dbEntity.Checked)
                    {
                        // Guards against a duplicate key when the same Key appears twice in
                        // Selection.
                        if (!SsisPackageContainer.Packages.CheckedDatabases.Contains(dbEntity.Key))
                        {
                            SsisPackageContainer.Packages.CheckedDatabases.Add(dbEntity.Key, SsisPackageContainer.Packages.AllDatabases[dbEntity.Key]);
                        }
                    }
                }
            }
            // The UI options are copied as well, because Save reads them from the container.
            SsisPackageContainer.Packages.StoreEncryptedPassword = Selection.StoreEncryptedPassword;
            SsisPackageContainer.Packages.UseChecked = Selection.UseChecked;
            // Always returns true.
            return true;
        }

        /// <inheritdoc/>
        public override void Load(DocProject project, XmlNode element, int version)
        {
            // Only version 1 is read; for any other version nothing but Project changes.
            Project = project;

            if (version == 1)
            {
                //read all ssis connection from xml
                DocConnectionInfo serverInfo = new DocConnectionInfo { Type = SourceType.SSIS };
                // The Properties element carries the SSISVersion, ForceSqlServer2008,
                // StorePackagePasswords, UseChecked and Server attributes.
                XmlNode serverInfoNode = element.SelectSingleNode(XML_PROPERTIES);

                try
                {
                    // MsSql2016 stays in effect when the SSISVersion attribute is missing or is
                    // not a name that Enum.Parse accepts.
                    serverInfo.SsisVersion = SelsaRen.Common.SsisLoader.SsisVersion.MsSql2016;
                    try
                    {
                        string versionAttribute = serverInfoNode.Attributes[XML_SSIS_VERSION].Value;
                        serverInfo.SsisVersion = (SelsaRen.Common.SsisLoader.SsisVersion)Enum.Parse(typeof(SelsaRen.Common.SsisLoader.SsisVersion), versionAttribute);
                    }
                    catch
                    {
                        //Old version of th project file, version prior to 4.0
                    }
                    // ForceSqlServer2008 set to true overrides SSISVersion. Save writes "true"
                    // exactly when the version is MsSql2008, so a saved 2008 project reloads as
                    // 2008.
                    if (serverInfoNode.Attributes[XML_FORCE_SQL_2008] != null && Convert.ToBoolean(serverInfoNode.Attributes[XML_FORCE_SQL_2008].Value, CultureInfo.InvariantCulture))
                    {
                        serverInfo.SsisVersion = SelsaRen.Common.SsisLoader.SsisVersion.MsSql2008;
                    }
                }
                catch
                {
                    
                }
                // Convert.ToBoolean accepts "True" and "False" in any case, which matches what
                // Save writes through bool.ToString.
                SsisPackageContainer = new PackageContainer(project.Options, true, false)
                {
                    Packages =
                    {
                        StoreEncryptedPassword =
                            Convert.ToBoolean(serverInfoNode.Attributes[XML_STORE_PACKAGE_PASSWORDS].Value, CultureInfo.InvariantCulture),
                        UseChecked =
                            Convert.ToBoolean(serverInfoNode.Attributes[XML_USE_CHECKED].Value, CultureInfo.InvariantCulture)
                    }
                };
                // The server name goes into serverInfo, which later becomes DbInfo and is also
                // copied into the container.
                serverInfo.ServerName = serverInfoNode.Attributes[XML_SERVER].Value;

                // copy to ContainerInfo SP
                SsisPackageContainer.ServerInfo.CopyFrom(serverInfo);

                // add ssis packages
                foreach (XmlNode node in element.SelectNodes(XML_PACKAGE))
                {
                    // Each Package element supplies Path, Password and Checked.
                    string path = node.Attributes[XML_PATH].Value;
                    string pass = string.Empty;

                    try
                    {
                        // If reading or decrypting the password throws, the package keeps an empty
                        // password.
                        pass = Crypto.Decrypt(node.Attributes[XML_PASSWORD].Value);
                    }
                    catch
                    {
                        // Nothing to do
                    }

                    bool packageChecked = Convert.ToBoolean(node.Attributes[XML_CHECKED].Value, CultureInfo.InvariantCulture);

                    // A repeated path is ignored, so the first Package element for a path wins.
                    if (!SsisPackageContainer.Packages.AllDatabases.ContainsKey(path))
                    {
                        // The package is recorded with DontSaveSensitive protection; the XML
                        // carries no protection level.
                        SsisPackageContainer.Packages.AllDatabases.Add(path, new ShortPackageInfo(path, pass, SelsaRen.Common.SsisLoader.PackageProtection.DontSaveSensitive));
                        
                        if (packageChecked)
                        {
                            // The checked list gets its own ShortPackageInfo instance, separate
                            // from the one in AllDatabases.
                            SsisPackageContainer.Packages.CheckedDatabases.Add(path, new ShortPackageInfo(path, pass, SelsaRen.Common.SsisLoader.PackageProtection.DontSaveSensitive));
                        }
                        
                        //The selected packages will be checked on project InitializeDataSources
                        //The other config for them is loaded in SsisPackageContainer
                        m_checkedPackagesOnLoad.Add(new LoadedIntegrationPackage(path, pass, packageChecked));
                    }
                }

                // Registers the container with the project; Shutdown undoes this.
                project.SsisServices.Add(SsisPackageContainer);

                //copy and set source properties
                DbInfo = serverInfo;
                DbInfo.Type = SourceType.SSIS;

                // The source is marked connected and initialized without contacting the server.
                // The RefreshSelection call below then tries the server and resets both flags if
                // the reload throws.
                DbInfo.Connected = true;
                Initialized = true;

                RefreshSelection();
            }
        }

        /// <summary>
        /// Loads from a list of package specs; parts[0] is skipped. Every later part is "name" or
        /// "name:password", and each name known on the server is checked.
        /// </summary>
        public bool Load(DocProject project, DocConnectionInfo dbInfo, string[] parts, bool useChecked, bool ssisVersionIsSet)
        {
            Project = project;
            if (ssisVersionIsSet)
            {
                SsisPackageContainer = new PackageContainer(project.Options, true, false);
            }
            else
            {
                SsisPackageContainer = new PackageContainer(project.Options, true, false);
            }
            //copy dbinfo to DB info SSIS
            DocConnectionInfo ssisDbInfo = new DocConnectionInfo(dbInfo);
            ssisDbInfo.CopyFrom(dbInfo);

            SsisPackageContainer.Packages.UseChecked = useChecked;

            //copy ssisDBinfo to SsisPackageContainer ServerInfo
            SsisPackageContainer.ServerInfo.CopyFrom(dbInfo);
            // The server list must load first. On failure the container's message is exposed
            // through ErrorMessage, and the source is neither registered nor initialized.
            if (!SsisPackageContainer.LoadPackagesList())
            {
                ErrorMessage = SsisPackageContainer.ErrorMessage;
                return false;
            }

            for (int i = 1; i < parts.Length; i++)
            {
                string name;
                string password;

                // An empty part ends the load with false. At that point the container is created
                // and loaded but not added to project.SsisServices, and Initialized is not set.
                if (parts[i].Length == 0)
                {
                    return false;
                }

                // The split is at the first colon only. For example, "Load.dtsx:a:b" gives name
                // "Load.dtsx" and password "a:b".
                int ind = parts[i].IndexOf(@":", StringComparison.CurrentCultureIgnoreCase);

                if (ind == -1)
                {
                    name = parts[i];
                    password = string.Empty;
                }
                else
                {
                    name = parts[i].Substring(0, ind);
                    password = parts[i].Substring(ind + 1);
                }

                // Names the server did not list are ignored. Known ones take the password, are
                // checked, and are remembered so InitializeDataSource can apply them again.
                if (SsisPackageContainer.Packages.AllDatabases.Contains(name))
                {
                    SsisPackageContainer.Packages.AllDatabases[name].Password = password;
                    if (!SsisPackageContainer.Packages.CheckedDatabases.Contains(name))
                    {
                        SsisPackageContainer.Packages.CheckedDatabases.Add(name, SsisPackageContainer.Packages.AllDatabases[name]);
                    }
                    m_checkedPackagesOnLoad.Add(new LoadedIntegrationPackage(name, password, true));
                }
            }

            //copy and set source properties
            project.SsisServices.Add(SsisPackageContainer);
            DbInfo = ssisDbInfo;
            DbInfo.Type = SourceType.SSIS;

            DbInfo.Connected = true;
            Initialized = true;

            RefreshSelection();
            return true;
        }

        /// <inheritdoc/>
        public override bool RefreshSelection()
        {
            // The server reload happens only when a container exists, the source is initialized
            // and no correctness check is running.
            bool result = true;
            if (SsisPackageContainer != null && Initialized && !m_checkCorrectnessInProgress)
            {
                //copy new dbinfo data
                SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);

                try
                {
                    SsisPackageContainer.ReloadPackagesList(true);
                }
                catch
                {
                    // A failed reload marks the source uninitialized and disconnected, and pushes
                    // that state into the container's server info too.
                    Initialized = false;
                    DbInfo.Connected = false;
                    SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);

                    result = false;
                }
            }

            // Selection is rebuilt even after a failed reload, from whatever the container
            // currently lists.
            Selection.Items.Clear();
            foreach (ShortPackageInfo packageInfo in SsisPackageContainer.Packages.AllDatabases.Values)
            {
                DatabaseEntity dbEntity = new DatabaseEntity();
                dbEntity.SourceType = SourceType.SSIS;
                dbEntity.Name = Path.GetFileName(packageInfo.Name);
                dbEntity.Checked = SsisPackageContainer.Packages.CheckedDatabases.Contains(packageInfo.Name);
                // Reflects the user-key failures recorded by the most recent CheckCorrectness.
                dbEntity.CannotBeLoaded = m_cannotBeLoaded.Contains(packageInfo.Name);
                dbEntity.System = false;
                dbEntity.Encryption = packageInfo.EncryptionType;
                dbEntity.Password = packageInfo.Password;
                dbEntity.ValidationPassed = packageInfo.PackageValidated;
                dbEntity.Path = packageInfo.Name;
                // Key and Path hold the full package path used by CopyToProject, while Name holds
                // only the file name.
                dbEntity.Key = packageInfo.Name;
                dbEntity.DatabaseType = false;
                Selection.Items.Add(dbEntity);
            }
            // The UI options are taken from the container so that they match the lists just shown.
            Selection.StoreEncryptedPassword = SsisPackageContainer.Packages.StoreEncryptedPassword;
            Selection.UseChecked = SsisPackageContainer.Packages.UseChecked;
            return result;
        }

        /// <inheritdoc/>
        public override void Save(XmlDocument document, XmlElement parent)
        {
            // Selection edits are pulled into the container first, so the XML reflects what the UI
            // shows.
            CopyToProject();

            //Save ssis connectionInfo
            XmlElement serverInfoNode = document.CreateElement(XML_PROPERTIES);
            serverInfoNode.SetAttribute(XML_STORE_PACKAGE_PASSWORDS, SsisPackageContainer.Packages.StoreEncryptedPassword.ToString());
            serverInfoNode.SetAttribute(XML_USE_CHECKED, SsisPackageContainer.Packages.UseChecked.ToString());
            serverInfoNode.SetAttribute(XML_SERVER, SsisPackageContainer.ServerInfo.ServerName);
            // Both attributes are written so that Load can restore the version through either one.
            serverInfoNode.SetAttribute(XML_FORCE_SQL_2008, SsisPackageContainer.ServerInfo.SsisVersion == SelsaRen.Common.SsisLoader.SsisVersion.MsSql2008 ? "true" : "false");
            serverInfoNode.SetAttribute(XML_SSIS_VERSION, SsisPackageContainer.ServerInfo.SsisVersion.ToString());

            parent.AppendChild(serverInfoNode);

            //Save ssis packages
            foreach (ShortPackageInfo packageInfo in SsisPackageContainer.Packages.AllDatabases.Values)
            {
                XmlElement node = document.CreateElement(XML_PACKAGE);

                node.SetAttribute(XML_PATH, packageInfo.Name);
                // Passwords are stored encrypted only when StoreEncryptedPassword is set.
                // Otherwise an empty value is written, and Load restores an empty password.
                node.SetAttribute(XML_PASSWORD, SsisPackageContainer.Packages.StoreEncryptedPassword ? Crypto.Encrypt(packageInfo.Password) : string.Empty);
                // bool.ToString writes "True" or "False", which Load reads back with
                // Convert.ToBoolean.
                node.SetAttribute(XML_CHECKED, SsisPackageContainer.Packages.CheckedDatabases.Contains(packageInfo.Name).ToString());

                parent.AppendChild(node);
            }
        }

        /// <inheritdoc/>
        public override void Shutdown()
        {
            // Empties both package lists, then unregisters the container from the project.
            SsisPackageContainer.Packages.AllDatabases.Clear();
            SsisPackageContainer.Packages.CheckedDatabases.Clear();

            Project.SsisServices.Remove(SsisPackageContainer);
        }

        /// <inheritdoc/>
        public override void Update(DocConnectionInfo dbInfo)
        {
            // Order matters: the project is given the old DbInfo before CopyFrom overwrites it
            // with the new values. RefreshSelection then reloads against the new connection.
            CopyToProject();
            Project.UpdateDataSourceChanges(DbInfo, dbInfo);
            DbInfo.CopyFrom(dbInfo);

            RefreshSelection();
        }

        protected override void InitializeDataSource(DocProject project)
        {
            // Creates the container if needed and registers it once, then points it at DbInfo and
            // loads the server's package list.
            Project = project;

            if (SsisPackageContainer == null)
            {
                SsisPackageContainer = new PackageContainer(project.Options, true, false);
            }
            if (!project.SsisServices.Contains(SsisPackageContainer))
            {
                project.SsisServices.Add(SsisPackageContainer);
            }
            SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);

            //Load all packages from server
            SsisPackageContainer.LoadPackagesList();

            // Selection templates are applied only when nothing was remembered from a load.
            // Otherwise the remembered checks replace whatever was checked before.
            if (m_checkedPackagesOnLoad.Count == 0)
            {
                //Apply selection templates
                project.ApplySsisPackageSelectionTemplate(SsisPackageContainer);
            }

            //Load values 
            if (m_checkedPackagesOnLoad.Count != 0)
            {
                // Cleared so that only remembered packages flagged as checked end up checked.
                SsisPackageContainer.Packages.CheckedDatabases.Clear();
            }
            foreach (string packageName in SsisPackageContainer.Packages.AllDatabases.Keys)
            {
                foreach (LoadedIntegrationPackage integrationPackage in m_checkedPackagesOnLoad)
                {
                    // Names are compared after lowercasing both. For example, a remembered
                    // "\SALES\Load.dtsx" matches the server name "\Sales\load.dtsx" and gives it
                    // the remembered password.
                    if (integrationPackage.Name.ToLower(Thread.CurrentThread.CurrentCulture) == packageName.ToLower(CultureInfo.CurrentCulture))
                    {
                        SsisPackageContainer.Packages.AllDatabases[packageName].Password = integrationPackage.Password;
                        if (integrationPackage.PackageChecked && !SsisPackageContainer.Packages.CheckedDatabases.ContainsKey(packageName))
                        {
                            SsisPackageContainer.Packages.CheckedDatabases.Add(packageName, SsisPackageContainer.Packages.AllDatabases[packageName]);
                        }
                    }
                }
            }

            // Rebuilds Selection so the UI shows the reapplied passwords and checks.
            RefreshSelection();
        }

        /// <summary>
        /// Holds one package's path, password and checked flag, as read by a Load overload, until
        /// InitializeDataSource applies them to the server's list.
        /// </summary>
        public class LoadedIntegrationPackage
        {
            public LoadedIntegrationPackage(string name, string pass, bool packageChecked)
            {
                Name = name;
                Password = pass;
                PackageChecked = packageChecked;
            }

            public string Name { get; set; }

            public bool PackageChecked { get; set; }

            public string Password { get; set; }
        }

    }
}
