using System;

namespace SelsaRen.DataDiff.Engine.Metadata
{
    /// <summary>
    /// Session metadata
    /// </summary>
    public class DataDiffSession : DataDiffDatabaseInfo
    {
        /// <summary>
        ///  Default generated scripts compatibility level
        /// </summary>
        public const SelsaRen.Common.Scripting.ScriptCompatibilityLevel DefaultCompatibilityLevel = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.Sql2019;

        /// <summary>
        /// Creates a instance of <see cref="DataDiffSession"/>
        /// </summary>
        public DataDiffSession()
        {
            // A new empty session starts with Windows (trusted) authentication.
            TrustedConnection = true;
        }
        /// <summary>
        /// Creates a instance of <see cref="DataDiffSession"/> specifing server name, database name, trusted connection, user name, password, store encrypted password and authentiction method
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="dbName"></param>
        /// <param name="trusted"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="storeEncryptedPassword"></param>
        /// <param name="authenticationMethod"></param>
        public DataDiffSession(string serverName, string dbName, bool trusted, string userName, string password, bool storeEncryptedPassword, Microsoft.Data.SqlClient.SqlAuthenticationMethod authenticationMethod)
            : base(serverName, dbName, trusted, userName, password, authenticationMethod, storeEncryptedPassword)
        {
        }
        /// <summary>
        /// Creates instance of <see cref="DataDiffSession"/> by DataDiff database information
        /// </summary>
        /// <param name="dbInfo"></param>
        public DataDiffSession(DataDiffDatabaseInfo dbInfo)
        {
            // This copies the fields in Clone rather than keeping a reference to dbInfo.
            Clone(dbInfo);
        }

        /// <summary>
        /// Server instance name
        /// </summary>
        public string ServerInstanceName
        {
            get
            {
                // "." and "(local)" both mean the local default instance, so they are swapped for
                // the machine name to give a name that reads the same on any client. Any other
                // alias, such as "localhost", is returned unchanged.
                if (ServerName == "." ||
                    ServerName == "(local)")
                {
                    return Environment.MachineName;
                }

                return ServerName;
            }
        }

        /// <summary>
        /// Clone DataDiff database information
        /// </summary>
        /// <param name="dbInfo"></param>
        public override void Clone(DataDiffDatabaseInfo dbInfo)
        {
            base.Clone(dbInfo);
        }

        /// <summary>
        /// Compare if database info objects are equal
        /// </summary>
        /// <param name="db1"></param>
        /// <param name="db2"></param>
        public static bool DbInfoAreEqual(DataDiffDatabaseInfo db1, DataDiffDatabaseInfo db2)
        {
            // A missing side never matches, and two nulls are not treated as equal either.
            if (db1 == null || db2 == null)
            {
                return false;
            }

            // Sources of different kinds never match, even when they point at the same database.
            if (db1.DataDiffSourceType != db2.DataDiffSourceType)
            {
                return false;
            }

            // Backup sources are compared only through their backup file sets. Server, login and
            // snapshot fields are ignored here.
            if (db1.DataDiffSourceType == DataDiffSourceType.Backup)
            {
                return db1.BackupInfo.IsEqual(db2.BackupInfo);
            }
            else
            {
                // Two sources match when the whole connection (server, database, login, password
                // and trusted flag) is the same, or when both name the same non-empty snapshot
                // file. Two empty snapshot names therefore never count as a match.
                return (db1.ServerName == db2.ServerName
                        && db1.DatabaseName == db2.DatabaseName
                        && db1.Login == db2.Login
                        && db1.Password == db2.Password
                        && db1.TrustedConnection == db2.TrustedConnection)
                        || (!string.IsNullOrEmpty(db1.SnapshotFilename)
                        && !string.IsNullOrEmpty(db2.SnapshotFilename)
                        && db1.SnapshotFilename == db2.SnapshotFilename);
            }
        }

        /// <summary>
        /// Get detailed DataDiff database information description
        /// </summary>
        /// <param name="source"></param>
        public override string GetDetailedDbInfoDescription(string source)
        {
            System.Text.StringBuilder sB = new System.Text.StringBuilder();

            // Snapshot and unknown source types add nothing, so the result is an empty string for
            // them.
            switch (DataDiffSourceType)
            {
                case DataDiffSourceType.Backup:
                    sB.AppendLine(source + ": " + "Backup");
                    sB.AppendLine("Server: " + ServerName);
                    // A backup has no live database name, so the name is taken from the backup
                    // file set through the display name.
                    sB.AppendLine("Database: " + DatasourceDisplayName);
                    break;
                case DataDiffSourceType.Database:
                    sB.AppendLine(source + ": " + "Database");
                    sB.AppendLine("Server: " + ServerName);
                    sB.AppendLine("Database: " + DatabaseName);
                    break;
                case DataDiffSourceType.ScriptFolder:
                    sB.AppendLine(source + ": " + "Script folder");
                    sB.AppendLine("Path: " + LocalScriptPath);
                    break;
                case DataDiffSourceType.Snapshot:
                    break;
                default:
                    break;
            }

            return sB.ToString();
        }

        /// <summary>
        /// Clone object if can be cloned or init with new object if can be cloned.
        /// </summary>
        /// <param name="dbInfo"></param>
        internal void CloneFrom(object dbInfo)
        {
            // Input that is not a DataDiffDatabaseInfo, including null, is ignored and leaves this
            // instance unchanged.
            if (dbInfo is DataDiffDatabaseInfo dbinfoNew)
            {
                // For backups only the source type and backup file set are copied. If the object
                // does not implement IBackupDatasource, nothing is copied at all.
                if (dbinfoNew.DataDiffSourceType == DataDiffSourceType.Backup)
                {
                    if (dbInfo is Backup.IBackupDatasource backupDbInfoNew)
                    {
                        Clone(backupDbInfoNew);
                    }
                }
                else
                {
                    Clone(dbinfoNew);
                }
            }
        }
    }
}
