using System;
using System.Text;
using System.Xml;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Db;
using SelsaRen.Diff.Common;

namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Contains data for the diff session
    /// </summary>
    public class DiffSession : CurrentSession, IDiffDatabaseInfo
    {
        #region Fields

        /// <summary>
        /// Default compatibility level
        /// </summary>
        public const ScriptCompatibilityLevel DefaultCompatibilityLevel =
                ScriptCompatibilityLevel.Sql2014;

        /// <summary>
        /// Backing field for DiffSourceType. The setter also keeps the base SourceType in step, so
        /// it should be assigned through the property rather than here.
        /// </summary>
        private DiffDataSourceType sourceType = DiffDataSourceType.Database;

        private bool sourceControlStoreEncryptedPassword;

        private string localScriptPath = String.Empty;

        private string defaultCollation = null;

        private ScriptCompatibilityLevel compatibilityLevel = DiffSession.DefaultCompatibilityLevel;

        #endregion //Fields

        #region Constructor
        /// <summary>
        /// Creates an empty database
        /// </summary>
        public DiffSession()
        {
            // A new, empty session uses Windows authentication until a login is supplied.
            TrustedConnection = true;
        }

        /// <summary>
        /// Creates a copy (clone) of the dbInfo
        /// </summary>
        /// <param name="dbInfo"></param>
        public DiffSession(IDiffDatabaseInfo dbInfo)
        {
            // Runs Clone on a half-built object, so the base state and the diff source type both
            // come from dbInfo.
            Clone(dbInfo);
        }

        /// <summary>
        /// Creates a connection
        /// </summary>
        /// <param name="serverName">The name of the server</param>
        /// <param name="dbName">The name of the database</param>
        /// <param name="trusted">A flag  indicating whatever windows authentication is used, false for sql server authentictaion</param>
        /// <param name="userName">The username</param>
        /// <param name="password">The password</param>
        /// <param name="storeEncryptedPassword">A flag indicating whatever password will be stored encrypted</param>
        public DiffSession(string serverName, string dbName, bool trusted, string userName, string password, bool storeEncryptedPassword)
            : base(serverName, dbName, trusted, userName, password, storeEncryptedPassword)
        {
        }
        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the type of the source diff structure needs to be loaded from. 
        /// </summary>
        public DiffDataSourceType DiffSourceType
        {
            get
            {
                return sourceType;
            }
            set
            {
                sourceType = value;
                // Maps the diff-specific source type onto the base DataSourceType. Any value other
                // than Database or Snapshot, Backup included, becomes SourceControl.
                switch (value)
                {
                    case DiffDataSourceType.Database:
                        {
                            SourceType = DataSourceType.Database;
                            break;
                        }
                    case DiffDataSourceType.Snapshot:
                        {
                            SourceType = DataSourceType.Snapshot;
                            break;
                        }
                    default:
                        {
                            SourceType = DataSourceType.SourceControl;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Direcotroy path of the local script
        /// </summary>
        public string LocalScriptPath
        {
            get
            {
                return localScriptPath;
            }
            set
            {
                // While the source is source control, assignments are ignored and the last path is
                // kept. Setting DiffSourceType first therefore changes whether this assignment
                // sticks.
                if (DiffDataSourceType.SourceControl != DiffSourceType)
                {
                    // A null value is stored as an empty string, and other values are trimmed, so
                    // the getter never returns null.
                    localScriptPath = TrimValue(value);
                }
            }
        }

        /// <summary>
        /// The default collation for code generation. Set by the target database if one is available.
        /// </summary>
        public string DefaultCollation
        {
            get
            {

                // Null and empty both fall back to the shared default, so this getter never
                // returns an empty collation.
                if (String.IsNullOrEmpty(defaultCollation))
                {
                    return Collations.DefaultCollation;
                }
                else
                {
                    return defaultCollation;
                }
            }
            set
            {
                defaultCollation = value;
            }
        }


        /// <summary>
        /// Compatibility level of the database or pre-configured
        /// </summary>
        public ScriptCompatibilityLevel CompatibilityLevel
        {
            get
            {
                return compatibilityLevel;
            }
            set
            {
                compatibilityLevel = value;
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Turns null into String.Empty and trims surrounding whitespace, so stored paths never
        /// carry stray spaces.
        /// </summary>
        private static string TrimValue(string text)
        {
            if (null == text)
            {
                return String.Empty;
            }
            else
            {
                return text.Trim();
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether the password that will be used to connect to the source control is been stored in the encrypted format
        /// </summary>
        public bool SourceControlStoreEncryptedPassword
        {
            get
            {
                return sourceControlStoreEncryptedPassword;
            }
            set
            {
                sourceControlStoreEncryptedPassword = value;
            }
        }

                
        /// <summary>
        /// Clones data from the dbInfo
        /// </summary>
        /// <param name="dbInfo"></param>
        public new void Clone(IDiffDatabaseInfo dbInfo)
        {
            // The base copies the connection settings. DiffSourceType is then set through its
            // property so the base SourceType is mapped again to match.
            base.Clone(dbInfo);
            this.DiffSourceType = dbInfo.DiffSourceType;
        }

        /// <summary>
        /// Returns the display name for this datasource
        /// </summary>
        public string DatasourceDisplayName
        {
            get
            {
                return GetDisplayName(this);
            }
        }

        /// <summary>
        /// Returns the friendly name for the datasource file
        /// </summary>
        public string DatasourceFileFriendlyName
        {
            get
            {
                return GetDatasourceFriendlyName(this);
            }
        }

        /// <summary>
        /// Validates datasource settings e.g. if the backup file name exist on the LHS.
        /// Throws exception in case validation fails.
        /// </summary>
        public void ValidateSettings()
        {
        }

        #endregion //Methods

        #region Static methods

        /// <summary>
        /// Gets the display name for the IDiffDatabaseInfo
        /// </summary>
        /// <param name="dbi">The IDiffDatabaseInfo object</param>
        /// <returns>The display name</returns>
        public static string GetDisplayName(IDiffDatabaseInfo dbi)
        {
            string result;
            // Backup and source control sources have no display name and yield an empty string.
            switch (dbi.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    {
                        result = dbi.DatabaseName;
                        break;
                    }
                case DiffDataSourceType.Snapshot:
                    {
                        result = dbi.SnapshotFilename;
                        break;
                    }
                default:
                    {
                        result = String.Empty;
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Gets the display name for the IDiffDatabaseInfo
        /// </summary>
        /// <param name="dbi">The IDiffDatabaseInfo object</param>
        /// <returns>The display name</returns>
        private static string GetDatasourceFriendlyName(IDiffDatabaseInfo dbi)
        {
            string result = String.Empty;
            switch (dbi.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    {
                        result = dbi.DatabaseName;
                        break;
                    }
                case DiffDataSourceType.Snapshot:
                    {
                        result = dbi.SnapshotFilename;
                        break;
                    }
                default:
                    {
                        result = String.Empty;
                        break;
                    }
            }
            return result;
        }


        internal static bool AreDbInfoEqual(IDiffDatabaseInfo db1, IDiffDatabaseInfo db2)
        {
            // Sources of different kinds are never equal, even if they share a server or file
            // name.
            if (db1.DiffSourceType != db2.DiffSourceType)
            {
                return false;
            }

            switch (db1.DiffSourceType)
            {
                case DiffDataSourceType.Snapshot:
                    {
                        // Snapshots match on file name alone, ignoring case. For example, "A.snp"
                        // and "a.SNP" are equal, while server and login are not checked.
                        return String.Compare(db1.SnapshotFilename, db2.SnapshotFilename, StringComparison.OrdinalIgnoreCase) == 0;
                    }
                default:
                    {
                        // Database and every other source type are compared by the shared
                        // connection comparison.
                        return SelsaRen.Common.Db.Database.DbInfoAreEqual(db1, db2);
                    }
            }
        }



        /// <summary>
        /// Encapsulates parsing database info xml element
        /// </summary>
        /// <param name="db">DiffDatabaseInfoBase</param>
        /// <param name="el">xml element</param>
        /// <param name="loadPassword">if true password will be set</param>
        /// <param name="processOnlyDbOptions">if true only database options will be changed</param>
        public static void ParseDatabaseInfoXml(IDiffDatabaseInfo db, XmlElement el, bool loadPassword, bool processOnlyDbOptions)
        {
            // Uses the default decryption. The use192bitDecryption flag is passed as false.
            ParseDatabaseInfoXml(db, el, loadPassword, processOnlyDbOptions, false);
        }
        /// <summary>
        /// Encapsulates parsing database info xml element
        /// </summary>
        /// <param name="db">DiffDatabaseInfoBase</param>
        /// <param name="el">xml element</param>
        /// <param name="loadPassword">if true password will be set</param>
        /// <param name="processOnlyDbOptions">if true only database options will be changed</param>
        /// <param name="use192bitDecryption">192-bit encription algrithm</param>
        public static void ParseDatabaseInfoXml(IDiffDatabaseInfo db, XmlElement el, bool loadPassword, bool processOnlyDbOptions, bool use192bitDecryption)
        {
            // banging in a kilo (database info) + mega (diff database info) of code up here to save typing "db." over and over again
            var dbInfo = db as IDatabaseInfo;
            // A missing attribute gives an empty string from GetAttribute, so absent fields clear
            // any earlier values rather than keeping them.
            dbInfo.ServerName = el.GetAttribute("ServerName");
            dbInfo.Login = el.GetAttribute("Login");
            dbInfo.DatabaseName = el.GetAttribute("DatabaseName");
            dbInfo.SnapshotFilename = el.GetAttribute("SnapshotName");
            // Only the exact text "1" counts as true. A value such as "true" reads as false.
            dbInfo.StoreEncryptedPassword = el.GetAttribute("StoreEncryptedPassword") == "1";
            if (el.HasAttribute("TrustedConnection"))
            {
                dbInfo.TrustedConnection = el.GetAttribute("TrustedConnection") == "1";
            }
            else
            {
                // For older XML without the attribute, the session is taken as trusted when no
                // login is stored. This relies on Login having been read just above.
                dbInfo.TrustedConnection = String.IsNullOrEmpty(db.Login);
            }

            if (el.HasAttribute("Password"))
            {
                if (loadPassword)
                {
                    // The password is read only when the caller asks for it, and only when the
                    // attribute is present. Otherwise the existing Password is left unchanged.
                    dbInfo.Password = Crypto.Decrypt(el.GetAttribute("Password"));
                }
            }

            if (el.HasAttribute("Timeout"))
            {
                dbInfo.Timeout = uint.Parse(el.GetAttribute("Timeout"));
            }

            if (el.HasAttribute("ExecutionTimeout"))
            {
                db.ExecutionTimeout = int.Parse(el.GetAttribute("ExecutionTimeout"));
            }

            if (el.HasAttribute("EncryptConnection"))
            {
                dbInfo.Encrypt = el.GetAttribute("EncryptConnection") == "1";
            }

            if (!processOnlyDbOptions)
            {
                if (el.HasAttribute("SourceType"))
                {
                    // Enum.Parse throws on an unknown name, so a bad SourceType value makes the
                    // whole parse fail.
                    db.DiffSourceType = (DiffDataSourceType)Enum.Parse(typeof(DiffDataSourceType), el.GetAttribute("SourceType"));
                }
                else
                {
                    // With no SourceType attribute, the type is taken from whether a snapshot file
                    // name was stored: an empty name means Database, anything else means Snapshot.
                    db.DiffSourceType = (String.IsNullOrEmpty(db.SnapshotFilename)) ? DiffDataSourceType.Database : DiffDataSourceType.Snapshot;
                }
            }
        }
        /// <summary>
        /// Returns the ScriptCompatibility enum based on the parameter value based. 
        /// If the value can not be parsed the default compatibility level is returned
        /// </summary>
        /// <param name="s">The version as a string</param>
        /// <returns></returns>
        private static ScriptCompatibilityLevel ParseServerVersion(string s)
        {
            try
            {
                // Matches enum names without regard to case. A null value or an unknown name both
                // throw ArgumentException, so they fall back to the default level.
                return (ScriptCompatibilityLevel)Enum.Parse(typeof(ScriptCompatibilityLevel), s, true);
            }
            catch (ArgumentException)
            {
                return DiffSession.DefaultCompatibilityLevel;
            }
        }

        /// <summary>
        /// Generates string version of the DiffSourceType
        /// </summary>
        /// <param name="db">datasource</param>
        /// <returns>xml representation of the db.DiffSourceType</returns>
        internal static string GetXmlStringForErrorReport(IDiffDatabaseInfo db)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<Datasource ");
            // Writes only the source type, so the output carries no server, login or password.
            sb.AppendFormat("SourceType=\"{0}\" ", db.DiffSourceType.ToString());
            sb.Append("/>\r\n");

            return sb.ToString();

        }


        /// <summary>
        /// Generates string version of the DiffSession
        /// </summary>
        /// <param name="db">diff session</param>
        /// <param name="index">index of the database</param>
        /// <param name="forceStorePassword">Forces a password to be encrypted and stored in the returned string</param>
        public static string GetXmlString(IDiffDatabaseInfo db, int index, bool processOnlyDbOptions, bool forceStorePassword)
        {
            StringBuilder sb = new StringBuilder();
            var dbInfo = db as IDatabaseInfo;

            // Start XML schema
            sb.Append("<Database ");
            // An index of -1 leaves the Index attribute out altogether.
            if (-1 != index)
            {
                sb.AppendFormat("Index=\"{0}\" ", index);
            }

            // in case of backup, we don't need any info about db server on the LHS so all these six have to be excluded
            if (DiffDataSourceType.Backup != db.DiffSourceType)
            {
                // Values are XML-encoded so quotes or ampersands in names cannot break the
                // attribute syntax.
                sb.AppendFormat("ServerName=\"{0}\" ", XmlHelper.XmlEncode(dbInfo.ServerName));
                sb.AppendFormat("Login=\"{0}\" ", XmlHelper.XmlEncode(dbInfo.Login));
                sb.AppendFormat("DatabaseName=\"{0}\" ", XmlHelper.XmlEncode(dbInfo.DatabaseName));
                sb.AppendFormat("SnapshotName=\"{0}\" ", XmlHelper.XmlEncode(dbInfo.SnapshotFilename));
                  sb.AppendFormat("TrustedConnection=\"{0}\" ", (dbInfo.TrustedConnection ? "1" : "0"));
                // warning: StoreEncryptedPassword has to be written before Password or password decryption won't work
                WritePassword(sb, "StoreEncryptedPassword", "Password", dbInfo.StoreEncryptedPassword, dbInfo.Password, forceStorePassword);
            }

            // Always written so that ParseDatabaseInfoXml does not have to infer the type from
            // SnapshotName.
            sb.AppendFormat("SourceType=\"{0}\" ", db.DiffSourceType.ToString());
            
            // Timeouts and encryption only matter for a live database connection, so they are
            // written for that source alone.
            if (DiffDataSourceType.Database == db.DiffSourceType)
            {
                sb.AppendFormat("Timeout=\"{0}\" ", db.Timeout);
                sb.AppendFormat("ExecutionTimeout=\"{0}\" ", db.ExecutionTimeout);
                sb.AppendFormat("EncryptConnection=\"{0}\" ", db.Encrypt ? 1 : 0);
            }

            sb.Append("/>\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// Writes the store flag, then the encrypted password when it is stored or forced. The flag
        /// shows "0" when encryption failed, even if the password attribute is still written.
        /// </summary>
        private static void WritePassword(StringBuilder sb, string keyStore, string keyPassword, bool store, string password, bool forceStorePassword)
        {


            bool storePassword = store;
            string passwordEncrypted = String.Empty;

            if (storePassword || forceStorePassword)
            {
                try
                {
                    passwordEncrypted = Crypto.Encrypt(password);
                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                    // If encryption fails, the flag is written as "0". A forced write still emits
                    // the Password attribute, but with an empty value.
                    storePassword = false;
                }
            }

            sb.AppendFormat("{0}=\"{1}\" ", keyStore, storePassword ? "1" : "0");
            if (storePassword || forceStorePassword)
            {
                sb.AppendFormat("{0}=\"{1}\" ", keyPassword, passwordEncrypted);
            }
        }





        /// <summary>
        /// Not written to or read from the XML shown here.
        /// </summary>
        public bool IsAzure { get; set; }
        #endregion //Static methods
    }

    abstract class MetaDataQueries : DiffBaseClass
    {
        internal static string sql_dbusers()
        {
            // Lists only the users found in sysusers, without SQL roles or application roles, in
            // name order.
            return @"SELECT /*xp_qv*/ CAST(uid as int) uid,
       name,
       issqluser
FROM dbo.sysusers
WHERE (issqlrole=0) AND (isapprole=0)
ORDER BY name
";
        }

        /// <summary>
        /// Returns SQL for object schemas
        /// </summary>
        internal static string sql_schemas()
        {
            return @"SELECT schema_id uid,
       name
FROM sys.schemas
ORDER BY name
";
        }
    }

}
