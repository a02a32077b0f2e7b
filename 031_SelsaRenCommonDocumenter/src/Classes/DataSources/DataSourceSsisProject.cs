/*
 * Represents an SSIS project file as a documentation data source. It reads the project metadata
 * for the display name and keeps a PackageContainer whose AllDatabases and CheckedDatabases
 * dictionaries hold the package entries and the selected ones. RefreshSelection mirrors those
 * dictionaries into Selection rows for the UI, and CopyToProject copies the UI state back. Load
 * restores server settings and packages from saved XML, and Save writes them back after calling
 * CopyToProject. Package choices read by Load are kept so InitializeDataSource can reapply them
 * after reloading the package list, and the container stays in the project's SsisProjects list
 * until Shutdown removes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;

using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Controls.Classes;

using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.Loaders;
using SelsaRen.Common.SsisLoader.MetadataModels.SsisModel;

using System.Globalization;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// Data source object for SSIS project files
    /// </summary>
    internal class DataSourceSsisProject : DataSource
    {
        /// <summary>
        /// Package names flagged as not loadable; RefreshSelection sets CannotBeLoaded on any row
        /// whose package name is in this list.
        /// </summary>
        private readonly List<string> m_cannotBeLoaded = new List<string>();
        /// <summary>
        /// Packages read from the saved XML by Load, each with its decrypted password and checked
        /// flag; InitializeDataSource matches them against the reloaded package list to restore
        /// passwords and selections.
        /// </summary>
        private readonly List<LoadedPackage> m_checkedPackagesOnLoad = new List<LoadedPackage>();

        #region constants
        /// <summary>
        /// Element and attribute names of the saved project XML; Load and Save must use the same
        /// names for a saved project to load back.
        /// </summary>
        private const string XML_CHECKED = "Checked";
        private const string XML_LOGIN = "Login";
        private const string XML_PACKAGE = "Package";
        private const string XML_PASSWORD = "Password";
        private const string XML_PATH = "Path";
        private const string XML_PROJECT_PATH = "ProjectPath";
        private const string XML_PROPERTIES = "Properties";
        private const string XML_SERVER = "Server";
        private const string XML_SERVER_VERSION = "ServerVersion";
        private const string XML_STORE_ENCRYPTED_PASSWORD = "StoreEncryptedPassword";
        private const string XML_STORE_PACKAGE_PASSWORDS = "StorePackagePasswords";
        private const string XML_STORE_PASSWORD = "StoreEncryptedPassword";
        private const string XML_TRUSTED_CONNECTION = "TrustedConnection";
        private const string XML_USE_CHECKED = "UseChecked";
        #endregion

        /// <summary>
        /// While true, RefreshSelection skips reloading the package list and only rebuilds rows
        /// from what the container already holds.
        /// </summary>
        private bool m_checkCorrectnessInProgress;
        /// <summary>
        /// Metadata of the first project read by ConnectAndReadProjectFile; while it is null, Name
        /// falls back to the project file name without its extension.
        /// </summary>
        private SsisProjectMetadata m_projectMetadata;

        /// <summary>
        /// Initialize new instance of <see cref="DataSourceSsisProject"/> class
        /// </summary>
        /// <param name="projectPath">Project file path</param>
        /// <param name="dbInfo">Data source connection info</param>
        public DataSourceSsisProject(string projectPath, DocConnectionInfo dbInfo) : base(dbInfo)
        {
            ProjectPath = projectPath;
            DbInfo.Type = SourceType.SsisProjectFile;
            // Runs after ProjectPath is set because ConnectAndReadProjectFile builds its file
            // system connection from that path.
            ConnectAndReadProjectFile();
        }

        /// <summary>
        /// Initialize new instance of <see cref="DataSourceSsisProject"/> class
        /// </summary>
        public DataSourceSsisProject() { }

        /// <summary>
        /// Data source name
        /// </summary>
        public override string Name => m_projectMetadata?.Name ?? Path.GetFileNameWithoutExtension(ProjectPath);

        /// <summary>
        /// File path
        /// </summary>
        public string ProjectPath { get; private set; } = string.Empty;

        /// <summary>
        /// Gets data source type
        /// </summary>
        public override SourceType SourceType => SourceType.SsisProjectFile;

        /// <summary>
        /// Data source version
        /// </summary>
        public override int Version { get; } = 1;

        /// <summary>
        /// Data source information
        /// </summary>
        public PackageContainer SsisPackageContainer { get; set; }

        /// <summary>
        /// Check if data source is connectable
        /// </summary>
        public override ConnectionResult CheckConnection()
        {
            // Connected reflects only the static PackageContainer.CheckIntegrationServiceInstalled
            // result; the project file is not opened here.
            if (!PackageContainer.CheckIntegrationServiceInstalled())
            {
                Connected = false;
                return ConnectionResult.SsisNotInstalled;
            }

            Connected = true;

            return ConnectionResult.Ok;
        }

        /// <summary>
        /// Checks data source correctness
        /// </summary>
        public override DataSourceErrorReport CheckCorrectness() =>
            new DataSourceErrorReport(true, new List<DataSourceCorrectnessReport>().AsReadOnly());

        /// <summary>
        /// Copy settings from the UI to underlying data source representation
        /// </summary>
        public override bool CopyToProject()
        {
            //Currently only packages is considered
            SsisPackageContainer.Packages.CheckedDatabases.Clear();

            // CheckedDatabases was emptied above, so after this loop it holds exactly the checked
            // rows whose keys exist in AllDatabases; rows with unknown keys are ignored, including
            // their passwords.
            foreach (DatabaseEntity row in Selection.Items)
            {
                if (SsisPackageContainer.Packages.AllDatabases.Contains(row.Key))
                {
                    SsisPackageContainer.Packages.AllDatabases[row.Key].Password = row.Password;

                    // The Contains guard keeps a repeated row key from being added twice.
                    if (row.Checked && !SsisPackageContainer.Packages.CheckedDatabases.Contains(row.Key))
                    {
                        SsisPackageContainer.Packages.CheckedDatabases.Add(row.Key,
                            SsisPackageContainer.Packages.AllDatabases[row.Key]);
                    }
                }
            }

            // The two selection flags are stored with the package data so Save can write them.
            SsisPackageContainer.Packages.StoreEncryptedPassword = Selection.StoreEncryptedPassword;
            SsisPackageContainer.Packages.UseChecked = Selection.UseChecked;

            return true;
        }

        /// <summary>
        /// Load data source info from project file
        /// </summary>
        /// <param name="project">Project</param>
        /// <param name="element">XML element</param>
        /// <param name="version">Version file</param>
        public override void Load(DocProject project, XmlNode element, int version)
        {
            Project = project;
            // Every node and attribute below is read directly, so a missing Properties node or
            // attribute fails with an exception rather than falling back to a default.
            XmlNode ssisPropsNode = element.SelectSingleNode(XML_PROPERTIES);

            ProjectPath = ssisPropsNode.Attributes[XML_PROJECT_PATH].Value;
            // A missing file only raises a warning; loading goes on and ConnectAndReadProjectFile
            // runs only when the file exists.
            if (!File.Exists(ProjectPath))
            {
                MetroMessage.Warning(null, "SSIS project file " + ProjectPath + " could not be found");
            }
            else
            {
                ConnectAndReadProjectFile();
            }

            // The container is created whether or not the project file exists, so packages and
            // settings are still restored from the XML.
            SsisPackageContainer = new PackageContainer(project.Options, SourceType.SsisProjectFile);
            // Convert.ToBoolean parses the strings that bool.ToString writes in Save, such as
            // "True" or "False".
            SsisPackageContainer.Packages.StoreEncryptedPassword =
                Convert.ToBoolean(ssisPropsNode.Attributes[XML_STORE_PACKAGE_PASSWORDS].Value, CultureInfo.InvariantCulture);
            SsisPackageContainer.Packages.UseChecked =
                Convert.ToBoolean(ssisPropsNode.Attributes[XML_USE_CHECKED].Value, CultureInfo.InvariantCulture);

            // Server settings come from the Properties attributes; ServerInfo receives a copy
            // below, and this object becomes DbInfo at the end of Load.
            var info = new DocConnectionInfo
            {
                Type = SourceType.SsisProjectFile,
                PackagePath = ProjectPath,
                ServerName = ssisPropsNode.Attributes[XML_SERVER].Value,
                TrustedConnection = Convert.ToBoolean(ssisPropsNode.Attributes[XML_TRUSTED_CONNECTION].Value, CultureInfo.InvariantCulture),
                Login = ssisPropsNode.Attributes[XML_LOGIN].Value,
                StoreEncryptedPassword =
                    Convert.ToBoolean(ssisPropsNode.Attributes[XML_STORE_ENCRYPTED_PASSWORD].Value,
                        CultureInfo.InvariantCulture)
            };

            // If decryption throws, the empty catch leaves Password unset on info and loading goes
            // on.
            try
            {
                info.Password = Crypto.Decrypt(ssisPropsNode.Attributes[XML_PASSWORD].Value);
            }
            catch { }

            SsisPackageContainer.ServerInfo.CopyFrom(info);

            // Each Package element is keyed by its path; a path already in AllDatabases is
            // skipped, so the first element with that path wins.
            foreach (XmlNode packageNode in element.SelectNodes(XML_PACKAGE))
            {
                string path = packageNode.Attributes[XML_PATH].Value;
                string password = string.Empty;
                // A package password that cannot be decrypted stays an empty string.
                try
                {
                    password = Crypto.Decrypt(packageNode.Attributes[XML_PASSWORD].Value);
                }
                catch { }

                bool check = Convert.ToBoolean(packageNode.Attributes[XML_CHECKED].Value, CultureInfo.InvariantCulture);

                if (!SsisPackageContainer.Packages.AllDatabases.ContainsKey(path))
                {
                    // The two dictionaries get separate ShortPackageInfo objects built from the
                    // same path and password, both with DontSaveSensitive protection.
                    SsisPackageContainer.Packages.AllDatabases.Add(path, new ShortPackageInfo(path, password, PackageProtection.DontSaveSensitive));
                    if (check)
                    {
                        SsisPackageContainer.Packages.CheckedDatabases.Add(path, new ShortPackageInfo(path, password, PackageProtection.DontSaveSensitive));
                    }

                    // Every newly added package is remembered, checked or not, so
                    // InitializeDataSource can restore its password later.
                    m_checkedPackagesOnLoad.Add(new LoadedPackage(path, password, check));
                }

            }

            // Registers the container with the project; Shutdown removes it again.
            project.SsisProjects.Add(SsisPackageContainer);
            DbInfo = info;
            DbInfo.Type = SourceType.SsisProjectFile;
            // Connected and Initialized are set before RefreshSelection, which reloads the package
            // list only when Initialized is true.
            DbInfo.Connected = true;
            Initialized = true;
            RefreshSelection();
        }

        /// <summary>
        /// Reread the data source file and refresh selection
        /// </summary>
        public override bool RefreshSelection()
        {
            bool reconnected = true;

            // The package list is reloaded only for an initialized container while no correctness
            // check runs; otherwise rows are rebuilt from the container's current contents.
            if (SsisPackageContainer != null && Initialized && !m_checkCorrectnessInProgress)
            {
                // ServerInfo is refreshed from DbInfo first, so the reload uses the current server
                // settings.
                SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);
                try
                {
                    SsisPackageContainer.ReloadPackagesList(true);
                    Connected = true;
                }
                catch
                {
                    // On any reload failure the source becomes uninitialized and disconnected and
                    // ServerInfo receives that state; the method then returns false, yet rows are
                    // still rebuilt from the existing package list.
                    Initialized = false;
                    DbInfo.Connected = false;

                    SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);

                    reconnected = false;
                }
            }

            // Rows are rebuilt from scratch, one per AllDatabases entry and keyed by its Name; for
            // example, a Name of C:\Pkgs\Load.dtsx gives a row Name of Load.dtsx and a FolderPath
            // of C:\Pkgs.
            Selection.Items.Clear();
            foreach (ShortPackageInfo iPackage in SsisPackageContainer.Packages.AllDatabases.Values)
            {
                DatabaseEntity row = new DatabaseEntity
                {
                    SourceType = SourceType.SsisProjectFile,
                    Name = Path.GetFileName(iPackage.Name),
                    Checked = SsisPackageContainer.Packages.CheckedDatabases.Contains(iPackage.Name),
                    CannotBeLoaded = m_cannotBeLoaded.Contains(iPackage.Name),
                    System = false,
                    ValidationPassed = iPackage.PackageValidated,
                    Encryption = iPackage.EncryptionType,
                    Password = iPackage.Password,
                    Path = iPackage.Name,
                    FolderPath = Path.GetDirectoryName(iPackage.Name),
                    Key = iPackage.Name,
                    DatabaseType = false
                };

                Selection.Items.Add(row);
            }

            Selection.StoreEncryptedPassword = SsisPackageContainer.Packages.StoreEncryptedPassword;
            Selection.UseChecked = SsisPackageContainer.Packages.UseChecked;

            return reconnected;
        }

        /// <summary>
        /// Saves data source info to project file as XML element
        /// </summary>
        /// <param name="document">XML document</param>
        /// <param name="parent">Parent</param>
        public override void Save(XmlDocument document, XmlElement parent)
        {
            // CopyToProject runs first so that UI changes to checks, passwords and flags are in
            // the container before it is written.
            CopyToProject();

            XmlElement ssisPropNode = document.CreateElement(XML_PROPERTIES);
            // Two flags are stored: StorePackagePasswords holds the package-level flag and
            // StoreEncryptedPassword holds the server-level flag; Load reads each one back into
            // the same place.
            ssisPropNode.SetAttribute(XML_STORE_PACKAGE_PASSWORDS, SsisPackageContainer.Packages.StoreEncryptedPassword.ToString());
            ssisPropNode.SetAttribute(XML_USE_CHECKED, SsisPackageContainer.Packages.UseChecked.ToString());
            ssisPropNode.SetAttribute(XML_TRUSTED_CONNECTION, SsisPackageContainer.ServerInfo.TrustedConnection.ToString());
            ssisPropNode.SetAttribute(XML_STORE_ENCRYPTED_PASSWORD, SsisPackageContainer.ServerInfo.StoreEncryptedPassword.ToString());
            // The server password is written encrypted only when the server-level flag is set;
            // otherwise the attribute is written empty.
            string password = SsisPackageContainer.ServerInfo.StoreEncryptedPassword ? Crypto.Encrypt(SsisPackageContainer.ServerInfo.Password) : string.Empty;
            ssisPropNode.SetAttribute(XML_PASSWORD, password);
            ssisPropNode.SetAttribute(XML_LOGIN, SsisPackageContainer.ServerInfo.Login);
            ssisPropNode.SetAttribute(XML_SERVER, SsisPackageContainer.ServerInfo.ServerName);
            ssisPropNode.SetAttribute(XML_PROJECT_PATH, ProjectPath);
            parent.AppendChild(ssisPropNode);

            // Writes one Package element per AllDatabases entry; the Checked value comes from
            // CheckedDatabases, and the password is encrypted only when the package-level flag is
            // set.
            foreach (ShortPackageInfo package in SsisPackageContainer.Packages.AllDatabases.Values)
            {
                XmlElement packageElement = document.CreateElement(XML_PACKAGE);
                packageElement.SetAttribute(XML_PATH, package.Name);
                packageElement.SetAttribute(XML_PASSWORD, SsisPackageContainer.Packages.StoreEncryptedPassword ? Crypto.Encrypt(package.Password) : string.Empty);
                packageElement.SetAttribute(XML_CHECKED, SsisPackageContainer.Packages.CheckedDatabases.Contains(package.Name).ToString());
                parent.AppendChild(packageElement);
            }
        }

        /// <summary>
        /// Sources should be destroyed here.
        /// </summary>
        public override void Shutdown()
        {
            // Project must already have been set by Load or InitializeDataSource, because it is
            // used to detach the container.
            SsisPackageContainer.Packages.AllDatabases.Clear();
            SsisPackageContainer.Packages.CheckedDatabases.Clear();
            Project.SsisProjects.Remove(SsisPackageContainer);
        }

        /// <summary>
        /// Update source properties from external object
        /// </summary>
        public override void Update(DocConnectionInfo dbInfo)
        {
            // Order matters: UI state goes into the container first, and the project sees the
            // change while DbInfo still holds the old settings. Only then are DbInfo and
            // ServerInfo overwritten and the rows rebuilt.
            CopyToProject();
            Project.UpdateDataSourceChanges(DbInfo, dbInfo);
            DbInfo.CopyFrom(dbInfo);

            SsisPackageContainer.ServerInfo.CopyFrom(dbInfo);
            RefreshSelection();
        }

        /// <summary>
        /// Initializes data source
        /// </summary>
        /// <param name="project">Project</param>
        protected override void InitializeDataSource(DocProject project)
        {
            // The project path comes from the connection info's PackagePath, which Load also
            // fills.
            ProjectPath = DbInfo.PackagePath;
            ConnectAndReadProjectFile();

            Project = project;

            // A container created by an earlier Load is reused, and the Contains check keeps it
            // from being registered twice.
            if (SsisPackageContainer == null)
            {
                SsisPackageContainer = new PackageContainer(project.Options, SourceType.SsisProjectFile);
            }

            if (!project.SsisProjects.Contains(SsisPackageContainer))
            {
                project.SsisProjects.Add(SsisPackageContainer);
            }

            SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);

            // LoadPackagesList refills AllDatabases; CheckedDatabases is then cleared and rebuilt
            // only from the choices Load remembered.
            SsisPackageContainer.LoadPackagesList();

            SsisPackageContainer.Packages.CheckedDatabases.Clear();

            foreach (string key in SsisPackageContainer.Packages.AllDatabases.Keys)
            {
                foreach (LoadedPackage iPackage in m_checkedPackagesOnLoad)
                {
                    // Names are compared lower-cased with the current culture, so a remembered
                    // path matches a reloaded key that differs only in case; if several remembered
                    // entries match, the last one's password remains.
                    if (iPackage.Name.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture) == key.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture))
                    {
                        SsisPackageContainer.Packages.AllDatabases[key].Password = iPackage.Password;

                        if (iPackage.PackageChecked && !SsisPackageContainer.Packages.CheckedDatabases.ContainsKey(key))
                        {
                            SsisPackageContainer.Packages.CheckedDatabases.Add(key,
                                SsisPackageContainer.Packages.AllDatabases[key]);
                        }
                    }
                }
            }

            RefreshSelection();
        }

        /// <summary>
        /// Opens ProjectPath through a file system connection, reloads the metadata and keeps the
        /// first entry for Name; it sets Connected but not Initialized.
        /// </summary>
        private void ConnectAndReadProjectFile()
        {
            var projectConnection = new SsisProjectFileSystemConnection(new[] { ProjectPath });
            var projectMetadataLoader = new SsisProjectMetadataLoader();

            projectMetadataLoader.ConnectToFileSystem(projectConnection);
            projectMetadataLoader.ReloadProjectMetadata(false);

            // Indexing [0] needs at least one metadata entry from the loader; an empty list throws
            // here.
            m_projectMetadata = projectMetadataLoader.ProjectMetadataList[0];

            Connected = true;
        }
    }
}
