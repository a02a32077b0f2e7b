/*
 * Keeps a list of package files, each a path with an optional password, and moves it between three
 * forms: the pipe-delimited PackagePath string of a DocConnectionInfo, the Package objects keyed
 * by path in a DatabaseSelection, and the DatabaseEntity items in Selection.
 * ConvertToListOfPackages parses incoming strings into a pending list, FillPackageSelection turns
 * that list into Package objects, and RefreshSelection rebuilds the visible items from them.
 * CopyToProject carries checked state and passwords from the items back into the packages, so it
 * must run before anything rebuilds Selection.Items. Save and Load use the same Properties and
 * File elements.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SsisLoader;
using GuiStrings = SelsaRen.Common.Documenter.Properties.GuiStrings;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// Represents the data source for documenting DTS packages
    /// </summary>
    public class DataSourcePackageFiles : DataSource
    {
        /// <summary>
        /// Paths of packages that failed in CheckCorrectness with a protection level that encrypts
        /// the whole package. RefreshSelection marks their items as CannotBeLoaded, and each
        /// CheckCorrectness run empties the list first.
        /// </summary>
        private readonly List<string> m_cannotBeLoaded = new List<string>();
        /// <summary>
        /// Connection infos parsed from a PackagePath string that have not yet become Package
        /// objects. FillPackageSelection consumes this list and empties it.
        /// </summary>
        private readonly List<DocConnectionInfo> m_newPackageDbInfos = new List<DocConnectionInfo>();
        /// <summary>
        /// Packages keyed by file path. Load and InitializeDataSource replace it with the project's
        /// own collection, so changes made here then show in the project.
        /// </summary>
        private DatabaseSelection<Package> m_packages = new DatabaseSelection<Package>(false);

        public override int Version { get; } = 1;

        #region Xml constants

        private const string XML_CHECKED = "Checked";
        private const string XML_FILE = "File";
        private const string XML_PASSWORD = "Password";
        private const string XML_PATH = "Path";
        private const string XML_PROPERTIES = "Properties";
        private const string XML_STORE_PASSWORD = "StoreEncryptedPassword";
        private const string XML_USE_CHECKED = "UseChecked";

        #endregion

        /// <summary>
        /// Connection info constructor
        /// </summary>
        /// <param name="dbInfo">dbInfo</param>
        public DataSourcePackageFiles(DocConnectionInfo dbInfo) : base(dbInfo)
        {
            // Only fills the pending list. Nothing becomes a Package until InitializeDataSource
            // calls FillPackageSelection.
            ConvertToListOfPackages(dbInfo, false);
        }

        public DataSourcePackageFiles(DocProject project)
        {
            this.Project = project;
        }

        /// <summary>
        /// The list must hold at least one entry, because its first element supplies the base
        /// connection info and an empty list fails at packages[0].
        /// </summary>
        public DataSourcePackageFiles(List<DocConnectionInfo> packages) : base(packages[0])
        {
            string dbInfoPackagePath = string.Empty;

            foreach (var package in packages)
            {
                // Builds path|password pairs. For A with password p and B with none, the loop
                // gives "A|p|B||". Removing the last character leaves "A|p|B|", which splits into
                // four fields.
                dbInfoPackagePath += package.PackagePath + "|" + package.Password + "|";
            }

            dbInfoPackagePath = dbInfoPackagePath.Remove(dbInfoPackagePath.Length - 1, 1);

            // Written through base.DbInfo because the overriding getter runs MakeDbInfo, which
            // would overwrite this string from the still-empty package collection.
            base.DbInfo.PackagePath = dbInfoPackagePath;
            ConvertToListOfPackages(base.DbInfo, false);
	    }

        public DataSourcePackageFiles() { }

        public override bool Connected
        {
            get
            {
                // Reading DbInfo here goes through the overriding getter, so each read of
                // Connected also rebuilds the package string.
                return DbInfo.Connected;
            }
            set
            {
                base.Connected = value;
            }
        }

        public override DocConnectionInfo DbInfo
        {
            get
            {
                // Created on first read, so MakeDbInfo always has an object to fill.
                if (base.DbInfo == null)
                {
                    base.DbInfo = new DocConnectionInfo();
                }

                // PackagePath is re-encoded from the current packages on every read, so the
                // returned info reflects packages added or removed since the last read.
                MakeDbInfo();

                return base.DbInfo;
            }
            set
            {
                base.DbInfo = value;
            }
        }

        /// <summary>
        /// Data source name
        /// </summary>
        public override string Name
        {
            get
            {
                return GuiStrings.PackageFiles;
            }
        }

        public DatabaseSelection<Package> Packages
        {
            get
            {
                return m_packages;
            }
            set
            {
                m_packages = value;
            }
        }

        /// <summary>
        /// Next id given to a new Package. Load resets it to zero, and each Package created here or
        /// in FillPackageSelection takes the current value and increments it.
        /// </summary>
        public int PakId { get; set; }

        /// <summary>
        /// Source type
        /// </summary>
        public override SourceType SourceType
        {
            get
            {
                return SourceType.Package;
            }
        }

        /// <summary>
        /// Passing true skips pruning, so existing packages are kept and only new paths are added.
        /// CopyToProject runs before FillPackageSelection so that checked states and passwords in
        /// the current items are saved before the items are rebuilt.
        /// </summary>
        public void AddPackages(DocConnectionInfo dbInfo)
        {
            ConvertToListOfPackages(dbInfo, true);
            CopyToProject();
            FillPackageSelection();
        }

        public override ConnectionResult CheckConnection()
        {
            // Only checks that the integration services runtime is present. Individual package
            // files are tested in CheckCorrectness.
            if (!PackageContainer.CheckIntegrationServiceInstalled())
            {
                Connected = false;
                return ConnectionResult.SsisNotInstalled;
            }

            Connected = true;
            return ConnectionResult.Ok;
        }

        public override DataSourceErrorReport CheckCorrectness()
        {
            var isCorrect = false;

            // Emptied so that only failures found by this run mark items as CannotBeLoaded.
            m_cannotBeLoaded.Clear();

            var result = new List<DataSourceCorrectnessReport>();

            var wrongCredentialsReport = new DataSourceCorrectnessReport(this, DataSourceCorrectnessType.PackageLoadFailed,
                                                                                       GuiStrings.PackagesInvalidCredentials);
            var wrongSsisVersionReport = new DataSourceCorrectnessReport(this, DataSourceCorrectnessType.SsisIncompatibility,
                                                                                       GuiStrings.PackagesWrongSSISVersion);

            // Before initialization no package is tested, and the report is negative with no
            // entries.
            if (!Initialized)
            {
                return new DataSourceErrorReport(isCorrect, result.AsReadOnly());
            }

            // Rebuilt on each run from the test results below.
            m_packages.ExceptDatabases.Clear();
            foreach (var package in m_packages.Databases.Values)
            {
                package.RetrieveFsShortPackageInfo();

                switch (package.TestConnection(true))
                {
                    case ConnectionStatus.Success:
                        break;
                    // A package reported as incompatible is excluded from documentation whatever
                    // its protection level.
                    case ConnectionStatus.Incompatible:
                        wrongSsisVersionReport.ReportItems.Add(package.ServerInfo.PackagePath);
                        m_packages.ExceptDatabases.Add(package.ServerInfo.PackagePath, package);
                        break;
                    default:
                        wrongCredentialsReport.ReportItems.Add(package.ServerInfo.PackagePath);
                        // A failing package protected with a password stays in the set. Every
                        // other failing package is excluded.
                        if (package.Encryption != PackageProtection.EncryptSensitiveWithPassword &&
                            package.Encryption != PackageProtection.EncryptAllWithPassword)
                        {
                            m_packages.ExceptDatabases.Add(package.ServerInfo.PackagePath, package);
                        }

                        // Packages whose entire contents are encrypted are recorded so their items
                        // show as not loadable.
                        if (package.Encryption == PackageProtection.EncryptAllWithUserKey ||
                            package.Encryption == PackageProtection.EncryptAllWithPassword)
                        {
                            m_cannotBeLoaded.Add(package.ServerInfo.PackagePath);
                        }
                        break;
                }

                // The password is kept only for the two "encrypt sensitive" levels and full password
                // encryption, and cleared for all others, so Save does not write it for them.
                if (package.Encryption != PackageProtection.EncryptSensitiveWithUserKey &&
                    package.Encryption != PackageProtection.EncryptSensitiveWithPassword &&
                    package.Encryption != PackageProtection.EncryptAllWithPassword)
                {
                    package.ServerInfo.Password = string.Empty;
                }
            }

            ItemsForDocumentingCount = m_packages.Databases.Count;

            if (wrongCredentialsReport.ReportItems.Count > 0)
            {
                result.Add(wrongCredentialsReport);
            }

            if (wrongSsisVersionReport.ReportItems.Count > 0)
            {
                result.Add(wrongSsisVersionReport);
            }

            // The source counts as correct only when neither report received an item.
            if (result.Count > 0)
            {
                isCorrect = false;
            }
            else
            {
                isCorrect = true;
            }

            return new DataSourceErrorReport(isCorrect, result.AsReadOnly());
        }

        public override bool Contains(DocConnectionInfo dbInfo)
        {
            // Always false, so this source never claims another connection info as its own.
            return false;
        }

        public override bool CopyToProject()
        {
            // Rebuilt from the items' checkboxes, so a package unchecked in the selection drops
            // out of the checked set.
            m_packages.CheckedDatabases.Clear();

            foreach (DatabaseEntity item in Selection.Items)
            {
                // Items whose key is no longer among the packages are skipped.
                if (m_packages.AllDatabases.Contains(item.Key))
                {
                    m_packages.AllDatabases[item.Key].ServerInfo.Password = item.Password;
                    if (item.Checked && !m_packages.CheckedDatabases.Contains(item.Key))
                    {
                        // The package is looked up in the project's collection. After Load or
                        // InitializeDataSource, that is the same object as m_packages.
                        m_packages.CheckedDatabases.Add(item.Key, this.Project.Packages.AllDatabases[item.Key]);
                    }
                }
            }

            m_packages.StoreEncryptedPassword = Selection.StoreEncryptedPassword;
            m_packages.UseChecked = Selection.UseChecked;

            return true;
        }

        public override void Load(DocProject project, XmlNode element, int version)
        {
            this.Project = project;
            PakId = 0;

            // Only version 1 is read. For any other version, only Project and PakId are set.
            if (version == 1)
            {
                XmlNode props = element.SelectSingleNode(XML_PROPERTIES);

                // Shares the project's collection, so the loaded packages are visible to the
                // project.
                m_packages = project.Packages;

                // Convert.ToBoolean accepts the "True" and "False" text that Save writes with
                // bool.ToString.
                m_packages.StoreEncryptedPassword = Convert.ToBoolean(props.Attributes[XML_STORE_PASSWORD].Value, CultureInfo.InvariantCulture);
                m_packages.UseChecked = Convert.ToBoolean(props.Attributes[XML_USE_CHECKED].Value, CultureInfo.InvariantCulture);

                foreach (XmlNode node in element.SelectNodes(XML_FILE))
                {
                    var path = node.Attributes[XML_PATH].Value;
                    var pack = new Package(project.Options, PakId++);
                    var dbInfo = new DocConnectionInfo { PackagePath = path };
                    try
                    {
                        // A missing attribute or a value that fails to decrypt is swallowed, and
                        // the password keeps whatever value the new info had.
                        dbInfo.Password = Crypto.Decrypt(node.Attributes[XML_PASSWORD].Value);
                    }
                    catch {}
                    var check = Convert.ToBoolean(node.Attributes[XML_CHECKED].Value, CultureInfo.InvariantCulture);
                    pack.ServerInfo.CopyFrom(dbInfo);
                    
                    // The first File element for a path wins. Later elements with the same path
                    // are not added.
                    if (!m_packages.AllDatabases.Contains(path))
                    {
                        m_packages.AllDatabases.Add(path, pack);
                    }
                    if (check && !m_packages.CheckedDatabases.Contains(path))
                    {
                        m_packages.CheckedDatabases.Add(path, pack);
                    }
                }
                Initialized = true;
                Connected = true;
                DbInfo.Connected = Connected;
                // Files that no longer exist on disk are dropped here from both package
                // collections.
                RefreshSelection();
            }
        }

        public override bool RefreshSelection()
        {
            // Rebuilt from scratch each time, so items always mirror the current package
            // collection.
            Selection.Items.Clear();
            var missingFiles = new List<string>();

            foreach (var packagePath in m_packages.AllDatabases.Keys)
            {
                // A path whose file no longer exists gets no item and is queued for removal.
                if (File.Exists(packagePath))
                {
                    var package = m_packages.AllDatabases[packagePath];
                    var item = new DatabaseEntity
                    {
                        SourceType = SourceType.Package,
                        Name = Path.GetFileName(packagePath),
                        CannotBeLoaded = m_cannotBeLoaded.Contains(packagePath),
                        Checked = m_packages.CheckedDatabases.Contains(packagePath),
                        System = false,
                        Key = packagePath,
                        ValidationPassed = package.PackageValidated,
                        Encryption = package.Encryption,
                        Password = package.ServerInfo.Password,
                        Path = packagePath,
                        DatabaseType = false
                    };

                    Selection.Items.Add(item);
                }
                else
                {
                    missingFiles.Add(packagePath);
                }
            }

            Selection.StoreEncryptedPassword = m_packages.StoreEncryptedPassword;
            Selection.UseChecked = m_packages.UseChecked;

            // Removed after the loop so the key collection being enumerated is not changed during
            // iteration.
            foreach (var keyOfMissingFile in missingFiles)
            {
                m_packages.AllDatabases.Remove(keyOfMissingFile);
                m_packages.CheckedDatabases.Remove(keyOfMissingFile);
            }

            return true;
        }

        public override void Save(XmlDocument document, XmlElement parent)
        {
            // Pulls edits from the selection items into the packages first, so the written state
            // matches the current selection.
            CopyToProject();

            var props = document.CreateElement(XML_PROPERTIES);
            props.SetAttribute(XML_STORE_PASSWORD, m_packages.StoreEncryptedPassword.ToString());
            props.SetAttribute(XML_USE_CHECKED, m_packages.UseChecked.ToString());
            parent.AppendChild(props);

            foreach (var pak in m_packages.AllDatabases.Values)
            {
                var node = document.CreateElement(XML_FILE);
                node.SetAttribute(XML_PATH, pak.ServerInfo.PackagePath);
                // When StoreEncryptedPassword is off, an empty password is written, so Load
                // restores the file without its password.
                node.SetAttribute(XML_PASSWORD, m_packages.StoreEncryptedPassword ? Crypto.Encrypt(pak.ServerInfo.Password) : string.Empty);
                node.SetAttribute(XML_CHECKED, m_packages.CheckedDatabases.Contains(pak.ServerInfo.PackagePath).ToString());
                parent.AppendChild(node);
            }
        }

        public override void Shutdown()
        {
            // Clears the project's collections directly. After Load or InitializeDataSource, these
            // are the ones m_packages refers to.
            this.Project.Packages.AllDatabases.Clear();
            this.Project.Packages.CheckedDatabases.Clear();
        }

        public override void Update(DocConnectionInfo dbInfo)
        {
            // Unlike AddPackages, this path drops packages that are absent from dbInfo once the
            // source is initialized.
            UpdatePackages(dbInfo);
            RefreshSelection();
        }

        public void UpdatePackages(DocConnectionInfo dbInfo)
        {
            ConvertToListOfPackages(dbInfo, false);
            CopyToProject();
            FillPackageSelection();
        }

        protected override void InitializeDataSource(DocProject project)
        {
            m_packages = project.Packages;
            // Turns the infos parsed by the constructor into packages, before the project's
            // template is applied.
            FillPackageSelection();
            project.ApplyPackagesSelectionTemplate(m_packages);
            RefreshSelection();
            // Password storage is switched on for every newly initialized source, after the
            // template has been applied.
            m_packages.StoreEncryptedPassword = true;
            Selection.UseChecked = m_packages.UseChecked;
            Selection.StoreEncryptedPassword = m_packages.StoreEncryptedPassword;
        }

        protected void MakeDbInfo()
        {
            string dbInfoPackagePath = string.Empty;

            // Two packages a.dtsx with password pw and b.dtsx with none give "a.dtsx|pw|b.dtsx||",
            // which is trimmed to "a.dtsx|pw|b.dtsx|".
            foreach (var package in m_packages.AllDatabases.Values)
            {
                dbInfoPackagePath += package.ServerInfo.PackagePath + "|" + package.ServerInfo.Password + "|";
            }

            // With no packages the string stays empty, instead of failing when the trailing
            // character is removed.
            if (dbInfoPackagePath.Length > 0)
            {
                dbInfoPackagePath = dbInfoPackagePath.Remove(dbInfoPackagePath.Length - 1, 1);
            }

            base.DbInfo.PackagePath = dbInfoPackagePath;
            base.DbInfo.Type = SourceType.Package;
        }

        private void ConvertToListOfPackages(DocConnectionInfo dbInfo, bool addingNew)
        {
            // An empty string adds nothing and prunes nothing.
            if (dbInfo.PackagePath.Length == 0)
            {
                return;
            }

            var packsPairs = dbInfo.PackagePath.Split('|');
            // An odd field count means the pairs do not line up, so the whole string is ignored,
            // pruning included.
            if (packsPairs.Length % 2 != 0)
            {
                return;
            }
            for (var i = 0; i < packsPairs.Length; i += 2)
            {
                var packPath = packsPairs[i];
                var packPass = packsPairs[i + 1];
                // Duplicates are checked only against the pending list, comparing paths
                // case-insensitively in the current culture. Paths already in m_packages are
                // filtered later by FillPackageSelection.
                var added = false;

                // check for duplicate entries
                foreach (DocConnectionInfo packageInfo in m_newPackageDbInfos)
                {
                    // the info is already stored
                    if (packageInfo.PackagePath.ToLower(Thread.CurrentThread.CurrentCulture) == packPath.ToLower(CultureInfo.CurrentCulture))
                    {
                        added = true;
                        break;
                    }
                }

                // the info is not already stored, so add it
                if (!added)
                {
                    var package = new DocConnectionInfo
                    {
                        Connected = true,
                        PackagePath = packPath,
                        Password = packPass,
                        Type = SourceType.Package
                    };
                    m_newPackageDbInfos.Add(package);
                }
            }

            // Pruning runs only when the string replaces the list, not for AddPackages, and only
            // once the source is initialized.
            if (Initialized && !addingNew)
            {
                // Remove packages that are removed from the list
                UpdatePackageList(packsPairs);
            }
        }

        private void FillPackageSelection()
        {
            foreach (var newPackageDbInfo in m_newPackageDbInfos)
            {
                // Each pending info takes a new id, even when its path already exists and the new
                // Package is then dropped.
                var package = new Package(this.Project.Options, PakId++);
                package.ServerInfo.CopyFrom(newPackageDbInfo);
                package.RetrieveFsShortPackageInfo();

                // An existing package for the path is kept, so its password and state are not
                // replaced by the incoming info.
                if (!m_packages.AllDatabases.Contains(newPackageDbInfo.PackagePath))
                {
                    m_packages.AllDatabases.Add(newPackageDbInfo.PackagePath, package);
                }
            }
            // Emptied so that a later call does not add the same infos again.
            m_newPackageDbInfos.Clear();
            RefreshSelection();
        }

        private void UpdatePackageList(string[] packsPairs)
        {
            var packsForDelete = new List<string>();
            foreach (Package package in m_packages.AllDatabases.Values)
            {
                bool delete = true;

                // Only even indexes hold paths; odd indexes are passwords. For fields
                // "A","p","B","", the package is compared against A and B.
                for (int i = 0; i < packsPairs.Length; i += 2)
                {
                    // The match ignores letter case, so a path that differs only in case keeps its
                    // package.
                    if (packsPairs[i].ToLower(Thread.CurrentThread.CurrentCulture) == package.ServerInfo.PackagePath.ToLower(CultureInfo.CurrentCulture))
                    {
                        delete = false;
                    }
                }

                if (delete)
                {
                    packsForDelete.Add(package.ServerInfo.PackagePath);
                }
            }

            // Removed from both collections so that no checked entry is left without a package.
            foreach (var packForDelete in packsForDelete)
            {
                m_packages.AllDatabases.Remove(packForDelete);
                m_packages.CheckedDatabases.Remove(packForDelete);
            }
        }
    }
}
