/*
 * Documents SSIS packages through one `PackageContainer`, registered in
 * `project.SqlServerForPackages`, whose `Packages` collections are keyed by package path. Packages
 * enter through project XML (`Load`), a command line (the `Load` overload) or
 * `InitializeDataSource`. Each path records names, passwords and checked flags in
 * `m_checkedPackagesOnLoad`; `InitializeDataSource` reapplies them after the package list is
 * reloaded. `RefreshSelection` turns `AllDatabases` into `Selection.Items`, and `CopyToProject`
 * writes the user's checks and passwords back. `Save` depends on that copy running first.
 * `CheckCorrectness` tests the packages, builds the failure report and `m_cannotBeLoaded`, and
 * sets a flag that stops `RefreshSelection` from reloading the list meanwhile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// SSIS package data source
    /// </summary>
    public class DataSourceSqlServerPackage : DataSource
    {
        /// <summary>
        /// True only while `CheckCorrectness` runs; `RefreshSelection` skips reloading the package
        /// list while it is set.
        /// </summary>
        private bool m_checkCorrectnessInProgress;

        /// <summary>
        /// Paths that failed the last `CheckCorrectness` with `EncryptSensitiveWithPassword` or
        /// `EncryptAllWithUserKey` protection; `RefreshSelection` copies membership into each
        /// entity's `CannotBeLoaded`.
        /// </summary>
        private readonly List<string> m_cannotBeLoaded = new List<string>();
        /// <summary>
        /// Filled by both `Load` methods. When it is non-empty, `InitializeDataSource` uses it
        /// instead of the project selection template and reapplies its passwords and checks.
        /// </summary>
        private readonly List<LoadedPackage> m_checkedPackagesOnLoad = new List<LoadedPackage>();

        public override int Version { get; } = 1;

        public DataSourceSqlServerPackage(DocProject project)
        {
            Project = project;
        }

        /// <summary>
        /// Fixed for this class; the `DbInfo`-based constructor forces `DbInfo.Type` to the same
        /// value.
        /// </summary>
        public override SourceType SourceType { get; } = SourceType.SQLServerPackage;
        public DataSourceSqlServerPackage(DocConnectionInfo dbInfo) : base(dbInfo)
        {
            DbInfo.Type = SourceType.SQLServerPackage;
        }
        
        public DataSourceSqlServerPackage()
        {
        }
        
        ///<summary>
        ///Packages which had stored password and which were checked
        ///</summary>
        public ICollection<LoadedPackage> CheckedPackagesOnLoad => m_checkedPackagesOnLoad;
        
        public PackageContainer SsisPackageContainer { get; set; }
        
        private const string XML_PROPERTIES = "Properties";
        private const string XML_SERVER = "Server";
        private const string XML_TRUSTED_CONNECTION = "TrustedConnection";
        private const string XML_LOGIN = "Login";
        private const string XML_PASSWORD = "Password";
        private const string XML_STORE_ENCRYPTED_PASSWORD = "StoreEncryptedPassword";
        /// <summary>
        /// Holds the same attribute text as `XML_STORE_ENCRYPTED_PASSWORD`. `Load` and `Save` use
        /// it for the server connection's flag, which is separate from the `StorePackagePasswords`
        /// flag for package passwords.
        /// </summary>
        private const string XML_STORE_PASSWORD = "StoreEncryptedPassword";
        private const string XML_STORE_PACKAGE_PASSWORDS = "StorePackagePasswords";
        private const string XML_PERSONALIZE_PACKAGES = "PersonalizePackages";
        private const string XML_PACKAGE = "Package";
        private const string XML_PATH = "Path";
        private const string XML_CHECKED = "Checked";
        private const string XML_SERVER_VERSION = "ServerVersion";
        private const string XML_USE_CHECKED = "UseChecked";

        /// <summary>
        /// Check server connection
        /// </summary>
        /// <returns></returns>
        public override ConnectionResult CheckConnection()
        {
            // Checked before any connection attempt, so machines without Integration Services get
            // `SsisNotInstalled` and `Connected` false.
            if (!PackageContainer.CheckIntegrationServiceInstalled())
            {
                DbInfo.Connected = false;
                return ConnectionResult.SsisNotInstalled;
            }
            // The connection is built from a copy, so connecting cannot alter `DbInfo`; only its
            // `Connected` flag is set below.
            DocConnectionInfo tempInfo = new DocConnectionInfo();

            tempInfo.CopyFrom(DbInfo);

            MsSQLConnection connection = new MsSQLConnection((MsSQLConnectionInfo)tempInfo);
            //something on packages is causing some exception and it crashes
            //lock prevents that from happening
            try
            {
                lock (DbMutex.Mutex)
                {
                    connection.Connect();
                }
                DbInfo.Connected = true;
                return ConnectionResult.Ok;
            }
            catch
            {
                DbInfo.Connected = false;
                //in this case request for login because package loader supports just local machine packages loading
                return ConnectionResult.RequestLogin;
            }
            finally
            {
                // Runs after both success and failure, and takes the same lock as `Connect`.
                lock (DbMutex.Mutex)
                {
                    connection.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Check package if it fail to load user can't go to next step
        /// </summary>
        /// <returns></returns>
        public override DataSourceErrorReport CheckCorrectness()
        {
            // Cleared at the start, so only failures from this run mark entities as
            // `CannotBeLoaded`.
            m_cannotBeLoaded.Clear();

            m_checkCorrectnessInProgress = true;

            bool result = false;

            var report = new List<DataSourceCorrectnessReport>();
            // A single entry collects every failed package line; it is added to the report only
            // when the test fails.
            DataSourceCorrectnessReport failedPackages = new DataSourceCorrectnessReport(this, DataSourceCorrectnessType.PackageLoadFailed, GuiStrings.PackagesInvalidCredentials + ":");

            if (Initialized)
            {
                // The container is tested with the current `DbInfo`, and `ExceptDatabases` is
                // emptied so exclusions from an earlier run do not carry over.
                SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);
                SsisPackageContainer.Packages.ExceptDatabases.Clear();

                if (!SsisPackageContainer.TestPackageCorrectness())
                {
                    //clear passwords because of packages that cannot be loaded
                    foreach (ShortPackageInfo package in SsisPackageContainer.Packages.Databases.Values)
                    {
                        // Of the protection levels checked here, only
                        // `EncryptSensitiveWithPassword` and `EncryptAllWithPassword` keep their
                        // `Password`; for every other protection level the password is blanked.
                        if (package.EncryptionType != PackageProtection.EncryptSensitiveWithPassword && package.EncryptionType != PackageProtection.EncryptAllWithPassword)
                        {
                            package.Password = string.Empty;
                        }
                    }

                    foreach (string package in SsisPackageContainer.FailedPackagePaths)
                    {
                        // For example, source `Name` "Src" and path "C:\P\a.dtsx" give the report
                        // line "[Src].C:\P\a.dtsx".
                        failedPackages.ReportItems.Add(string.Format(CultureInfo.CurrentCulture, "[{0}].{1}", Name, package));

                        //adding to list of packages that cannot be passed to next step
                        if (SsisPackageContainer.Packages.AllDatabases.ContainsKey(package))
                        {
                            // Failed paths that are not in `AllDatabases` appear only in the
                            // report. For a path that is: `DontSaveSensitive` goes only to
                            // `ExceptDatabases`; `EncryptSensitiveWithPassword` goes to both
                            // lists; `EncryptAllWithUserKey` goes only to `m_cannotBeLoaded`;
                            // `EncryptAllWithPassword` goes to neither.
                            if (SsisPackageContainer.Packages.AllDatabases[package].EncryptionType != PackageProtection.EncryptAllWithPassword
                                && SsisPackageContainer.Packages.AllDatabases[package].EncryptionType != PackageProtection.EncryptAllWithUserKey)
                            {
                                SsisPackageContainer.Packages.ExceptDatabases.Add(package, SsisPackageContainer.Packages.AllDatabases[package]);
                            }

                            //adding packages that cannot be loaded
                            if (SsisPackageContainer.Packages.AllDatabases[package].EncryptionType == PackageProtection.EncryptSensitiveWithPassword
                                || SsisPackageContainer.Packages.AllDatabases[package].EncryptionType == PackageProtection.EncryptAllWithUserKey)
                            {
                                m_cannotBeLoaded.Add(package);
                            }
                        }
                    }

                    // Counted after `ExceptDatabases` has been filled for this run.
                    ItemsForDocumentingCount = SsisPackageContainer.Packages.Databases.Count;
                    report.Add(failedPackages);
                    result = false;
                }
                else
                {
                    //clearing unused passwords
                    foreach (ShortPackageInfo package in SsisPackageContainer.Packages.Databases.Values)
                    {
                        if (package.EncryptionType != PackageProtection.EncryptSensitiveWithPassword && package.EncryptionType != PackageProtection.EncryptAllWithPassword)
                        {
                            package.Password = string.Empty;
                        }
                    }
                    ItemsForDocumentingCount = SsisPackageContainer.Packages.Databases.Count;
                    result = true;
                }
            }
            else
            {
                // Without initialization the result is false with an empty report, but the entity
                // sync below still runs.
                result = false;
            }
            // Updates existing `Selection.Items` entries, matched by file name only, and never
            // creates new ones. If several entities share a file name, the last one in the list is
            // used.
            foreach (ShortPackageInfo package in SsisPackageContainer.Packages.AllDatabases.Values)
            {
                Controls.Classes.DatabaseEntity data = null;
                foreach (Controls.Classes.DatabaseEntity element in Selection.Items)
                {
                    if (element.Name == Path.GetFileName(package.Name))
                    {
                        data = element;
                    }
                }
                if (data != null)
                {
                    data.Name = Path.GetFileName(package.Name);
                    data.Checked = SsisPackageContainer.Packages.CheckedDatabases.Contains(package.Name);
                    data.System = false;
                    data.Encryption = package.EncryptionType;
                    data.Password = package.Password;
                    data.ValidationPassed = package.PackageValidated;
                    data.Path = package.Name;
                    data.Key = package.Name;
                    data.DatabaseType = false;
                }
            }
            // Reset before returning; `RefreshSelection` may reload the package list again from
            // here on.
            m_checkCorrectnessInProgress = false;
            return new DataSourceErrorReport(result, report.AsReadOnly());
        }
        
        /// <summary>
        /// Copy selection from user to project data source
        /// </summary>
        /// <returns></returns>
        public override bool CopyToProject()
        {
            // `CheckedDatabases` is rebuilt from scratch. Every entity whose `Key` is in
            // `AllDatabases` passes its password back, checked or not, and keys not in
            // `AllDatabases` are ignored.
            SsisPackageContainer.Packages.CheckedDatabases.Clear();
            foreach (Controls.Classes.DatabaseEntity entity in Selection.Items)
            {
                if (SsisPackageContainer.Packages.AllDatabases.Contains(entity.Key))
                {
                    SsisPackageContainer.Packages.AllDatabases[entity.Key].Password = entity.Password;
                    if (entity.Checked && !SsisPackageContainer.Packages.CheckedDatabases.Contains(entity.Key))
                    {
                        SsisPackageContainer.Packages.CheckedDatabases.Add(entity.Key, SsisPackageContainer.Packages.AllDatabases[entity.Key]);
                    }
                }
            }
            // These flags flow from the selection to the container, the reverse of the end of
            // `RefreshSelection`.
            SsisPackageContainer.Packages.StoreEncryptedPassword = Selection.StoreEncryptedPassword;
            SsisPackageContainer.Packages.UseChecked = Selection.UseChecked;
            return true;
        }
        
        /// <summary>
        /// Load data source from project
        /// </summary>
        /// <param name="project"></param>
        /// <param name="element"></param>
        public override void Load(DocProject project, XmlNode element, int version)
        {
            Project = project;

            // Only format version 1 is read; any other version leaves the source with just
            // `Project` set.
            if (version == 1)
            {
                XmlNode node = element.SelectSingleNode(XML_PROPERTIES);
                SsisPackageContainer = new PackageContainer(project.Options, false, false);
                // A missing attribute throws `NullReferenceException`. `Convert.ToBoolean` accepts
                // the "True"/"False" text that `Save` writes with `bool.ToString()`.
                SsisPackageContainer.Packages.StoreEncryptedPassword = Convert.ToBoolean(node.Attributes[XML_STORE_PACKAGE_PASSWORDS].Value, CultureInfo.InvariantCulture);
                SsisPackageContainer.Packages.UseChecked = Convert.ToBoolean(node.Attributes[XML_USE_CHECKED].Value, CultureInfo.InvariantCulture);

                //loading source connection
                DocConnectionInfo dbInfo = new DocConnectionInfo
                {
                    Type = SourceType.SQLServerPackage,
                    ServerName = node.Attributes[XML_SERVER].Value,
                    TrustedConnection = Convert.ToBoolean(node.Attributes[XML_TRUSTED_CONNECTION].Value, CultureInfo.InvariantCulture),
                    Login = node.Attributes[XML_LOGIN].Value,
                    StoreEncryptedPassword = Convert.ToBoolean(node.Attributes[XML_STORE_PASSWORD].Value, CultureInfo.InvariantCulture)
                };

                // If reading or decrypting the server password throws, `Password` keeps its
                // default and loading continues.
                try
                {
                    dbInfo.Password = Crypto.Decrypt(node.Attributes[XML_PASSWORD].Value);
                }
                catch
                {
                }

                SsisPackageContainer.ServerInfo.CopyFrom(dbInfo);

                foreach (XmlNode package in element.SelectNodes(XML_PACKAGE))
                {
                    string path = package.Attributes[XML_PATH].Value;
                    string packagePassword = string.Empty;
                    try
                    {

                        // A package without a readable password keeps an empty string.
                        packagePassword = Crypto.Decrypt(package.Attributes[XML_PASSWORD].Value);
                    }
                    catch
                    {
                        //when no password is present
                    }

                    bool packageChecked = Convert.ToBoolean(package.Attributes[XML_CHECKED].Value, CultureInfo.InvariantCulture);

                    // With duplicate `Path` entries, the first one wins and later ones are skipped
                    // entirely.
                    if (!SsisPackageContainer.Packages.AllDatabases.ContainsKey(path))
                    {

                        // Entries get `DontSaveSensitive` as their initial protection. The checked
                        // entry is a separate `ShortPackageInfo` object, not the one stored in
                        // `AllDatabases`.
                        SsisPackageContainer.Packages.AllDatabases.Add(path,
                            new ShortPackageInfo(path, packagePassword, PackageProtection.DontSaveSensitive));

                        if (packageChecked)
                        {
                            SsisPackageContainer.Packages.CheckedDatabases.Add(path,
                                new ShortPackageInfo(path, packagePassword, PackageProtection.DontSaveSensitive));
                        }

                        // Recorded so that `InitializeDataSource` can reapply the password and
                        // checked state after reloading the package list.
                        m_checkedPackagesOnLoad.Add(new LoadedPackage(path, packagePassword, packageChecked));
                    }
                }

                project.SqlServerForPackages.Add(SsisPackageContainer);

                DbInfo = dbInfo;
                DbInfo.Type = SourceType.SQLServerPackage;
                DbInfo.Connected = true;
                // Set before `RefreshSelection` so that its reload branch runs; a reload failure
                // there turns `Initialized` and `Connected` back to false.
                Initialized = true;
                RefreshSelection();
            }
        }
        
        /// <summary>
        /// Load data source from command line
        /// </summary>
        /// <param name="project"></param>
        /// <param name="dbInfo"></param> 
        /// <param name="parts"></param>
        /// <param name="useChecked"></param>
        public bool Load(DocProject project, DocConnectionInfo dbInfo, string[] parts, bool useChecked)
        {
            Project = project;
            SsisPackageContainer = new PackageContainer(project.Options, false, false);

            DocConnectionInfo info = new DocConnectionInfo(dbInfo);
            info.CopyFrom(dbInfo);

            SsisPackageContainer.Packages.UseChecked = useChecked;

            SsisPackageContainer.ServerInfo.CopyFrom(dbInfo);
            // Must run before the loop, which matches every requested name against `AllDatabases`.
            SsisPackageContainer.LoadPackagesList();

            for (int i = 0; i < parts.Length; ++i)
            {
                //can't have empty SSIS package names
                if (parts[i].Length == 0)
                {
                    return false;
                }
                //string tokenization
                string name = string.Empty;
                string password = string.Empty;
                int index = parts[i].IndexOf(":", StringComparison.CurrentCultureIgnoreCase);
                if (index == -1)
                {
                    name = parts[i];
                }
                else
                {
                    name = parts[i].Substring(0, index);
                    password = parts[i].Substring(index + 1);
                }
                //there has to be matching ssis package and options has to be valid
                if (SsisPackageContainer.Packages.AllDatabases.Contains(name))
                {
                    // The password from the command line replaces any stored one, even when it is
                    // empty.
                    SsisPackageContainer.Packages.AllDatabases[name].Password = password;
                    if (!SsisPackageContainer.Packages.CheckedDatabases.Contains(name))
                    {
                        SsisPackageContainer.Packages.CheckedDatabases.Add(name, SsisPackageContainer.Packages.AllDatabases[name]);
                    }
                    m_checkedPackagesOnLoad.Add(new LoadedPackage(name, password, true));
                }
            }

            project.SqlServerForPackages.Add(SsisPackageContainer);

            DbInfo = info;
            DbInfo.Type = SourceType.SQLServerPackage;
            // Both flags are set without a connection check, and `RefreshSelection` then attempts
            // a reload.
            Initialized = true;
            DbInfo.Connected = true;
            RefreshSelection();

            return true;
        }

        /// <summary>
        /// Refresh packages selection
        /// </summary>
        public override bool RefreshSelection()
        {
            bool result = true;
            // A reload failure marks the source uninitialized and disconnected and pushes that
            // state into the container's `ServerInfo`; the selection is then rebuilt from whatever
            // `AllDatabases` still holds.
            if (SsisPackageContainer != null && Initialized && !m_checkCorrectnessInProgress)
            {
                //refresh packages
                SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);
                try
                {
                    SsisPackageContainer.ReloadPackagesList(true);
                }
                catch
                {
                    Initialized = false;
                    DbInfo.Connected = false;
                    SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);
                    result = false;
                }
            }

            // Every package becomes exactly one entity keyed by its full path; for example,
            // "C:\Pkgs\Load.dtsx" gives Name "Load.dtsx" and FolderPath "C:\Pkgs".
            Selection.Items.Clear();

            foreach (ShortPackageInfo package in SsisPackageContainer.Packages.AllDatabases.Values)
            {
                Controls.Classes.DatabaseEntity entity = new Controls.Classes.DatabaseEntity();

                entity.SourceType = SourceType.SQLServerPackage;
                entity.Name = Path.GetFileName(package.Name);

                entity.Checked = SsisPackageContainer.Packages.CheckedDatabases.Contains(package.Name);
                // Reflects the most recent `CheckCorrectness`; it is false for every package
                // before the first check.
                entity.CannotBeLoaded = m_cannotBeLoaded.Contains(package.Name);

                entity.System = false;
                entity.ValidationPassed = package.PackageValidated;

                entity.Encryption = package.EncryptionType;

                entity.Password = package.Password;
                entity.Path = package.Name;
                entity.FolderPath = Path.GetDirectoryName(package.Name);
                entity.Key = package.Name;
                entity.DatabaseType = false;

                Selection.Items.Add(entity);
            }
           
            Selection.StoreEncryptedPassword = SsisPackageContainer.Packages.StoreEncryptedPassword;
            Selection.UseChecked = SsisPackageContainer.Packages.UseChecked;
            return result;
        }
        
        /// <summary>
        /// Save data source to a project file
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public override void Save(XmlDocument document, XmlElement parent)
        {
            // Pulls the user's checks and passwords into the container first, so the written file
            // matches the selection.
            CopyToProject();

            XmlElement node = document.CreateElement(XML_PROPERTIES);

            node.SetAttribute(XML_STORE_PACKAGE_PASSWORDS, SsisPackageContainer.Packages.StoreEncryptedPassword.ToString());
            node.SetAttribute(XML_USE_CHECKED, SsisPackageContainer.Packages.UseChecked.ToString());
            node.SetAttribute(XML_TRUSTED_CONNECTION, SsisPackageContainer.ServerInfo.TrustedConnection.ToString());
            node.SetAttribute(XML_STORE_PASSWORD, SsisPackageContainer.ServerInfo.StoreEncryptedPassword.ToString());
            // The server password is written encrypted only when its `StoreEncryptedPassword` flag
            // is set; otherwise an empty attribute is stored.
            string encryptedPassword = SsisPackageContainer.ServerInfo.StoreEncryptedPassword ? Crypto.Encrypt(SsisPackageContainer.ServerInfo.Password) : string.Empty;
            node.SetAttribute(XML_PASSWORD, encryptedPassword);
            node.SetAttribute(XML_LOGIN, SsisPackageContainer.ServerInfo.Login);
            node.SetAttribute(XML_SERVER, SsisPackageContainer.ServerInfo.ServerName);
            parent.AppendChild(node);

            foreach (ShortPackageInfo package in SsisPackageContainer.Packages.AllDatabases.Values)
            {
                XmlElement package1 = document.CreateElement(XML_PACKAGE);
                package1.SetAttribute(XML_PATH, package.Name);
                // Package passwords follow `Packages.StoreEncryptedPassword` (the
                // `StorePackagePasswords` attribute), independent of the server password flag.
                package1.SetAttribute(XML_PASSWORD, SsisPackageContainer.Packages.StoreEncryptedPassword ? Crypto.Encrypt(package.Password) : string.Empty);
                // Every package in `AllDatabases` is written; this flag is what `Load` uses to
                // rebuild `CheckedDatabases`.
                package1.SetAttribute(XML_CHECKED, SsisPackageContainer.Packages.CheckedDatabases.Contains(package.Name).ToString());
                parent.AppendChild(package1);
            }
        }

        /// <summary>
        /// Shutdown current source
        /// </summary>
        public override void Shutdown()
        {
            // `ExceptDatabases`, `m_checkedPackagesOnLoad` and the `SsisPackageContainer`
            // reference itself are left as they are.
            SsisPackageContainer.Packages.AllDatabases.Clear();
            SsisPackageContainer.Packages.CheckedDatabases.Clear();
            Project.SqlServerForPackages.Remove(SsisPackageContainer);
        }

        /// <summary>
        /// Update DbInfo with new connection information
        /// </summary>
        /// <param name="dbInfo"></param>
        public override void Update(DocConnectionInfo dbInfo)
        {
            // Saves the current selection into the container before the refresh below rebuilds
            // `Selection.Items`.
            CopyToProject();
            // The return value is ignored here, so `DbInfo` and the container are updated in every
            // case.
            Project.UpdateDataSourceChanges(DbInfo, dbInfo);
            DbInfo.CopyFrom(dbInfo);

            // `RefreshSelection` reloads the package list with this new connection only while
            // `Initialized` is true.
            SsisPackageContainer.ServerInfo.CopyFrom(dbInfo);
            RefreshSelection();
        }


        /// <summary>
        /// Initialize datasource
        /// </summary>
        /// <param name="project"></param>
        protected override void InitializeDataSource(DocProject project)
        {
            Project = project;

            // An existing container is reused, so state filled by `Load` survives
            // re-initialization.
            if (SsisPackageContainer == null)
            {
                SsisPackageContainer = new PackageContainer(project.Options, false, false);
            }

            if (!project.SqlServerForPackages.Contains(SsisPackageContainer))
            {
                project.SqlServerForPackages.Add(SsisPackageContainer);
            }

            SsisPackageContainer.ServerInfo.CopyFrom(DbInfo);
            SsisPackageContainer.LoadPackagesList();

            // The project's selection template applies only when neither `Load` recorded packages;
            // otherwise the checked set is cleared and rebuilt from the recorded entries below.
            if (m_checkedPackagesOnLoad.Count == 0)
            {
                project.ApplySqlServerPackageSelectionTemplate(SsisPackageContainer);
            }

            if (m_checkedPackagesOnLoad.Count != 0)
            {
                SsisPackageContainer.Packages.CheckedDatabases.Clear();
            }

            foreach (string name in SsisPackageContainer.Packages.AllDatabases.Keys)
            {
                foreach (LoadedPackage loadedPackage in m_checkedPackagesOnLoad)
                {
                    // Matching ignores case by lowering both names with the current culture, so
                    // "C:\P\A.dtsx" matches "c:\p\a.dtsx". The password is applied to every match,
                    // checked or not, and a checked match is added once under the container's own
                    // spelling.
                    if (loadedPackage.Name.ToLower(Thread.CurrentThread.CurrentCulture) == name.ToLower(CultureInfo.CurrentCulture))
                    {
                        SsisPackageContainer.Packages.AllDatabases[name].Password = loadedPackage.Password;

                        if (loadedPackage.PackageChecked && !SsisPackageContainer.Packages.CheckedDatabases.ContainsKey(name))
                        {
                            SsisPackageContainer.Packages.CheckedDatabases.Add(name, SsisPackageContainer.Packages.AllDatabases[name]);
                        }
                    }
                }
            }

            // Rebuilds `Selection.Items` from the container after the recorded passwords and
            // checks have been applied.
            RefreshSelection();
        }
    }
}
