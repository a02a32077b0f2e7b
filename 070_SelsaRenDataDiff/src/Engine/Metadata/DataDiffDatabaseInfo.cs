using System;

namespace SelsaRen.DataDiff.Engine.Metadata
{
    /// <summary>
    /// Represent the DataDiff database information
    /// </summary>
    public class DataDiffDatabaseInfo : SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo, Backup.IBackupDatasource, Db.IScriptFolderDatasource
    {
        /// <summary>
        /// This field starts empty rather than null and is written only through TrimValue, so
        /// non-source-control reads never return null.
        /// </summary>
        private string m_localScriptPath = string.Empty;

        /// <summary>
        /// Gets or sets DataDiff source type
        /// </summary>
        public DataDiffSourceType DataDiffSourceType { get; set; } = DataDiffSourceType.Database;

        /// <summary>
        /// Gets or sets DataDiff backup information
        /// </summary>
        public Backup.DiffBackupFileCollection BackupInfo { get; private set; } = new Backup.DiffBackupFileCollection();

        /// <summary>
        /// Gets or sets compatibility level
        /// </summary>
        public SelsaRen.Common.Scripting.ScriptCompatibilityLevel CompatibilityLevel { get; set; } = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.Sql2019;

        /// <summary>
        /// Creates a instance of <see cref="DataDiffDatabaseInfo"/>
        /// </summary>
        public DataDiffDatabaseInfo()
            : base()
        {
        }

        /// <summary>
        /// Creates a instance of <see cref="DataDiffDatabaseInfo"/> specifying server name, database name, trusted connection, user name, password, authentication method and store encrypted password
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="dbName"></param>
        /// <param name="trusted"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="authenticationMethod"></param>
        /// <param name="storeEncryptedPassword"></param>
        public DataDiffDatabaseInfo(string serverName, string dbName, bool trusted, string userName, string password, Microsoft.Data.SqlClient.SqlAuthenticationMethod authenticationMethod, bool storeEncryptedPassword)
            : base(serverName, dbName, trusted, userName, password, authenticationMethod, storeEncryptedPassword, true)
        {
        }

        /// <summary>
        /// Gets or sets auxiliary project path
        /// </summary>
        public string AuxProjectPath { get; set; }

        /// <summary>
        /// Gets or sets backup files
        /// </summary>
        public string[] BackupFiles { get; set; }

        /// <summary>
        /// Gets or sets branch
        /// </summary>
        public string Branch { get; set; }

        /// <summary>
        /// Gets or sets custom scripts folder location
        /// </summary>
        public string CustomScriptsFolderLocation { get; set; }

        /// <summary>
        /// Gets database for system objects
        /// </summary>
        public string DatabaseForSysObjects { get; }

        /// <summary>
        /// Gets datasource display name
        /// </summary>
        public string DatasourceDisplayName => GetDisplayName();

        /// <summary>
        /// Gets or sets depot
        /// </summary>
        public string Depot { get; set; }

        /// <summary>
        /// Gets/sets a value indicating that the source is Amazon
        /// </summary>
        public bool IsAmazon { get; set; }

        /// <summary>
        /// Gets/sets a value indicating that the source is Azure
        /// </summary>
        public bool IsAzure { get; set; }

        /// <summary>
        /// Gets/sets a value indicating that the source is native backup
        /// </summary>
        public bool IsNative { get; set; }

        /// <summary>
        /// Gets or sets key pair path
        /// </summary>
        public string KeyPairPath { get; set; }

        /// <summary>
        /// Gets or sets label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets last changes folder
        /// </summary>
        public string LastChangesFolder { get; set; }

        /// <summary>
        /// Gets or sets passphrase
        /// </summary>
        public string Passphrase { get; set; }

        /// <summary>
        /// Gets or sets project path
        /// </summary>
        public string ProjectPath { get; set; }

        /// <summary>
        /// Gets or sets repository
        /// </summary>
        public string Repository { get; set; }

        /// <summary>
        /// Gets or sets server
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets snapshot filename
        /// </summary>
        public string SnapshotFilename { get; set; }

        /// <summary>
        /// Gets or sets source control folder
        /// </summary>
        public string SourceControlFolder { get; set; }

        /// <summary>
        /// Gets or sets source control type
        /// </summary>
        public string SourceControlType { get; set; }

        /// <summary>
        /// Gets/sets a value indicating whether the TFS policy is checked
        /// </summary>
        public bool TfsPolicyChecked { get; set; }

        /// <summary>
        /// Gets or sets user name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets working folder
        /// </summary>
        public string WorkingFolder { get; set; }

        /// <summary>
        /// Gets or sets workspace
        /// </summary>
        public string Workspace { get; set; }

        /// <summary>
        /// Gets or sets default collation
        /// </summary>
        public string DefaultCollation { get; set; }

        /// <summary>
        /// Gets or sets local scripts location path
        /// </summary>
        public string LocalScriptPath
        {
            // For source control the path is derived from the working folder and project path. It
            // is computed on each read, not stored.
            get
            {
                if (DataDiffSourceType == DataDiffSourceType.SourceControl)
                {
                    return GetWorkingFolder();
                }

                return m_localScriptPath;
            }
            set
            {
                // For source control the value is stored as the working folder, with any project
                // path suffix stripped. Reading it back rebuilds the full path. Example: with
                // ProjectPath "$/db" and value "C:\ws\db", WorkingFolder becomes "C:\ws\" and the
                // getter returns "C:\ws\db".
                if (DataDiffSourceType == DataDiffSourceType.SourceControl)
                {
                    WorkingFolder = TrimWorkingFolder(value);
                    return;
                }

                m_localScriptPath = TrimValue(value);
            }
        }

        /// <summary>
        /// Sets the data from DataDiff database information instance
        /// </summary>
        /// <param name="dbInfo"></param>
        public virtual void Clone(DataDiffDatabaseInfo dbInfo)
        {
            // Base connection fields are copied first, then the fields specific to this class.
            CopyFrom(dbInfo);
            DataDiffSourceType = dbInfo.DataDiffSourceType;
            AzureInteractive = dbInfo.AzureInteractive;
            // The backup set is cloned so the two objects do not share one mutable collection.
            BackupInfo = dbInfo.BackupInfo.Clone() as Backup.DiffBackupFileCollection;
            SourceControlType = dbInfo.SourceControlType;
            ProjectPath = dbInfo.ProjectPath;
            // This must run after DataDiffSourceType is assigned, because the setter branches on
            // the source type. It goes through the setter, so the value is trimmed or split again.
            LocalScriptPath = dbInfo.LocalScriptPath;
        }

        /// <summary>
        /// Sets the data from DataDiff backup datasource instance
        /// </summary>
        /// <param name="dbInfo"></param>
        public virtual void Clone(Backup.IBackupDatasource dbInfo)
        {
            // The source type is forced to Backup. Fields other than the backup set keep their
            // current values.
            DataDiffSourceType = DataDiffSourceType.Backup;
            BackupInfo = dbInfo.BackupInfo.Clone() as Backup.DiffBackupFileCollection;
        }

        /// <summary>
        /// Get detailed DataDiff database information description
        /// </summary>
        /// <param name="source"></param>
        public virtual string GetDetailedDbInfoDescription(string source)
        {
            return string.Empty;
        }

        /// <summary>
        /// Each source type is identified by a different field. A type with no branch here, or an
        /// unset field, yields an empty string or null.
        /// </summary>
        private string GetDisplayName()
        {
            string name;
            switch (DataDiffSourceType)
            {
                case DataDiffSourceType.Database:
                    name = DatabaseName;
                    break;
                case DataDiffSourceType.Snapshot:
                    name = SnapshotFilename;
                    break;
                case DataDiffSourceType.ScriptFolder:
                    name = LocalScriptPath;
                    break;
                case DataDiffSourceType.SourceControl:
                    name = Server;
                    break;
                case DataDiffSourceType.Backup:
                    name = BackupInfo.DatabaseName;
                    break;
                default:
                    name = string.Empty;
                    break;
            }

            return name;
        }

        private string GetWorkingFolder()
        {
            // Only Git and Mercurial append the project path to the working folder. Other systems
            // use the working folder as is. SourceControlType and ProjectPath must not be null
            // here.
            if (SourceControlType.Contains("Git") || SourceControlType.Contains("Mercurial"))
            {
                // The project path is normalised before joining. Example: " $/db/ " becomes "db",
                // and with WorkingFolder "C:\ws\" the result is "C:\ws\db".
                string ppath = ProjectPath.Trim();
                ppath = ppath.Replace(@"/", @"\");
                ppath = ppath.TrimEnd('\\');
                ppath = ppath.TrimStart('$');
                ppath = ppath.TrimStart('\\');
                // A project path that is empty after trimming maps to the repository root, so the
                // working folder itself is used.
                if (string.IsNullOrEmpty(ppath)) { return WorkingFolder; }

                return WorkingFolder.TrimEnd('\\') + @"\" + ppath;
            }
            else
            {
                return WorkingFolder;
            }
        }

        private string TrimValue(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }

            return text.Trim();
        }

        private string TrimWorkingFolder(string fw)
        {
            fw = TrimValue(fw);
            // This is the inverse of GetWorkingFolder. The same normalisation of the project path
            // must be kept in step with that method, or a set followed by a get will not
            // round-trip.
            if (SourceControlType.Contains("Git") || SourceControlType.Contains("Mercurial"))
            {
                string ppath = ProjectPath.Trim();
                ppath = ppath.Replace(@"/", @"\");
                ppath = ppath.TrimEnd('\\');
                ppath = ppath.TrimStart('$');
                ppath = ppath.TrimStart('\\');
                if (string.IsNullOrEmpty(ppath)) { return fw; }

                // The project path is removed only when it is the exact trailing text. Any
                // separator before it stays, so "C:\ws\db" gives "C:\ws\".
                if (fw.EndsWith(ppath))
                {
                    return fw.Substring(0, fw.Length - ppath.Length);
                }
                return fw;
            }
            else
            {
                return fw;
            }
        }
    }
}
