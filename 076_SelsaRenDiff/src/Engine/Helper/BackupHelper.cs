/*
 * Builds two T-SQL fragments around a change to the destination database. The backup fragment
 * recreates an #error_status temp table, may kill connections and switch to single-user mode, then
 * backs the database up. The restore fragment restores from that backup when #error_status holds a
 * row, switches back to multi-user mode and drops the table. BackupScript builds both in order
 * through the private Get*Script helpers, and GetDiskScript supplies the backup name that the
 * BACKUP and RESTORE statements share. Both fragments stay empty unless ScriptBackupCode is on,
 * and the kill and user-mode blocks depend on two static flags that start false.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Properties;
using System.IO;
using System.Text;

namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// Holds the project whose options and destination database drive every generated statement;
    /// BackupFilepath is the only state it exposes back to callers.
    /// </summary>
    public class BackupHelper
    {
        #region private static members

        /// <summary>
        /// While false, GetKillScript returns an empty string, so no connection-killing block
        /// precedes the backup.
        /// </summary>
        private static bool appendKillStatement = false;

        /// <summary>
        /// Gates both the single-user switch in the backup fragment and the multi-user switch in
        /// the restore fragment, so the two appear together or not at all.
        /// </summary>
        private static bool appendSwitchToSingleUser = false;

        /// <summary>
        /// Localized prefix placed before the database name in the comment or PRINT emitted ahead
        /// of BACKUP DATABASE.
        /// </summary>
        private static readonly string CommentBackup = strings.BackingUpDatabase;

        private static readonly string CommentKillUsers = strings.KillingAllActiveConnections;

        private static readonly string CommentRestore = strings.RestoringDatabase;

        private static readonly string CommentSwitchToMultiUser = strings.SwitchingDatabaseToMultiUserState;

        private static readonly string CommentSwitchToSingleUser = strings.SwitchingDatabaseToSingleUserState;
        #endregion

        #region internal members

        /// <summary>
        /// Compares the configured ScriptCompatibility with Sql2005 as integers; this follows the
        /// options, not the destination server version that the COPY_ONLY check reads.
        /// </summary>
        internal bool IsSQL2005CompatibleTarget
        {
            get
            {
                if ((int)CurrentProject.Options.ScriptCompatibility >= (int)ScriptCompatibilityLevel.Sql2005)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Chooses the catalog searched for an existing dump device: the sys.backup_devices view
        /// for 2005-compatible scripts, otherwise the legacy master..sysdevices table.
        /// </summary>
        internal string SysdevicesTableName
        {
            get
            {
                if (IsSQL2005CompatibleTarget)
                    return "sys.backup_devices";

                return "master..sysdevices";
            }
        }
        #endregion
        #region protected members
        protected readonly CoreProject CurrentProject;

        /// <summary>
        /// Full path of the .bak file, set by GetDiskScript only when a backup path is configured;
        /// otherwise it keeps its earlier value, initially empty.
        /// </summary>
        public string BackupFilepath { get; private set; } = string.Empty;
        #endregion

        #region internal methods

        internal BackupHelper(CoreProject currentProject)
        {
            CurrentProject = currentProject;
        }

        /// <summary>
        /// Fills scriptBackup with statements that run before the change and scriptRestore with
        /// statements that run after it; both are empty strings when ScriptBackupCode is off. The
        /// returned flag is the local backup variable, which starts false and is not reassigned
        /// here.
        /// </summary>
        internal bool BackupScript(out string scriptBackup, out string scriptRestore)
        {
            bool    backup = false;
            StringBuilder backupCreated = new StringBuilder("");
            StringBuilder backupRestored = new StringBuilder("");

            if (CurrentProject.Options.ScriptBackupCode)
            {
                #region build backup script

                string dbName = CurrentProject.DestinationDatabase.DatabaseInfo.DatabaseName;

                // Drops any leftover #error_status first, so a second run in the same session does
                // not fail on an existing table; the restore fragment later checks it for rows and
                // drops it.
                backupCreated.Append("\r\nIF EXISTS(SELECT * FROM tempdb..sysobjects WHERE id=OBJECT_ID('tempdb..#error_status'))\r\n" +
                                     "BEGIN\r\n" +
                                     "\tDROP TABLE #error_status\r\n" +
                                     "END\r\n" +
                                     "GO\r\n" +
                                     "CREATE TABLE #error_status (has_error int)\r\nGO\r\n");

                // Kill and single-user statements are placed before BACKUP; each is an empty
                // string while its static flag is false.
                backupCreated.Append(GetKillScript(dbName));

                backupCreated.Append(GetSwitchToSingleUserScript(dbName));

                #region BACKUP

                //append BACKUP code
                backupCreated.Append(CommentsHelper.GetCommentAndPrint(CurrentProject.Options, CommentBackup + dbName));

                string diskName = "";
                // Must run before the BACKUP and RESTORE lines because both use the diskName it
                // produces; it also emits the dump-device setup when a backup path is set.
                backupCreated.Append(GetDiskScript(dbName, out diskName));

                backupCreated.AppendFormat("BACKUP DATABASE {0}\r\n", SqlHelper.SquareQuoted(dbName));

                // With a backup path, diskName is the logical dump device that GetDiskScript
                // registers; without one, the backup goes to a file named diskName plus .bak.
                if (CurrentProject.Options.BackupPath.Length > 0)
                    backupCreated.AppendFormat("\tTO {0}\r\n", diskName);
                else
                    backupCreated.AppendFormat("\tTO DISK = '{0}.bak'\r\n", diskName);

                //for SQL Server 2005 and later, allow COPY_ONLY during BACKUP
                if (CurrentProject.DestinationDatabase.ServerVersion >= 90)
                {
                    // Added when the destination database reports server version 90 or later, not
                    // when the compatibility option is set; COPY_ONLY keeps this backup out of the
                    // regular backup sequence.
                    backupCreated.Append("\tWITH COPY_ONLY\r\n");
                }

                backupCreated.Append("GO\r\n\r\n");

                // If the backup batch raised an error, SET NOEXEC ON makes the server compile the
                // following batches without running them.
                backupCreated.Append("IF @@ERROR <> 0\r\n\tSET NOEXEC ON\r\n");
                #endregion

                #region RESTORE

                //create restore script
                backupRestored.AppendFormat("USE master{0}{1}", "\r\n", "GO\r\n");

                // Switching to master keeps this connection out of the database being restored.
                // The RESTORE runs only if some row has been put into #error_status, which this
                // method creates empty.
                backupRestored.Append("IF EXISTS(SELECT * FROM #error_status)\r\n");
                backupRestored.Append("BEGIN\r\n");
                backupRestored.Append(CommentsHelper.GetCommentAndPrint(CurrentProject.Options, CommentRestore + SqlHelper.SquareQuoted(dbName)));

                backupRestored.AppendFormat("\tRESTORE DATABASE {0}\r\n", SqlHelper.SquareQuoted(dbName));

                // Must mirror the TO clause above so RESTORE reads the same device or file that
                // the backup wrote.
                if (CurrentProject.Options.BackupPath.Length > 0)
                    backupRestored.AppendFormat("\t\tFROM {0}\r\n", diskName);
                else
                    backupRestored.AppendFormat("\t\tFROM DISK = '{0}.bak'\r\n", diskName);

                backupRestored.Append("END\r\n");

                backupRestored.Append("GO\r\n");

                // Sits after the END of the conditional block, so multi-user mode is restored
                // whether or not RESTORE ran.
                backupRestored.Append(GetSwitchToMultiUserScript(dbName));

                // Dropped last, after every statement that reads the temp table.
                backupRestored.Append("DROP TABLE #error_status\r\n");

                backupRestored.Append("GO\r\n");

                #endregion

                #endregion
            } // if (CurrentProject.Options.ScriptBackupCode)

            scriptBackup = backupCreated.ToString();
            scriptRestore = backupRestored.ToString();

            return backup;
        }
        #endregion

        #region private methods
        
        /// <summary>
        /// Returns the device-setup script, or an empty string when no backup path is set. diskName
        /// is always set. Example: database "Sales" at 2024-03-05 14:07:09.123 gives
        /// SelsaRenDiffBackup_Sales_2024_3_5_14_7_9_123.
        /// </summary>
        private string GetDiskScript(string dbName, out string diskName)
        {
            StringBuilder sbDisk = new StringBuilder("");

            StringBuilder sb = new StringBuilder("");
            DateTime dt = DateTime.Now;

            // InvariantCulture keeps the numeric parts as plain digits under any current culture.
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "SelsaRenDiffBackup_{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}", dbName, dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
            // Strips separators, punctuation, quotes and spaces, including any inside dbName, so
            // the name can sit inside the quoted literals below and serve as a file name.
            sb.Replace("/", String.Empty);
            sb.Replace(@"\", String.Empty);
            sb.Replace(".", String.Empty);
            sb.Replace("<", String.Empty);
            sb.Replace(">", String.Empty);
            sb.Replace("&", String.Empty);
            sb.Replace("#", String.Empty);
            sb.Replace("@", String.Empty);
            sb.Replace("!", String.Empty);
            sb.Replace(",", String.Empty);
            sb.Replace("$", String.Empty);
            sb.Replace("%", String.Empty);
            sb.Replace("^", String.Empty);
            sb.Replace("*", String.Empty);
            sb.Replace("+", String.Empty);
            sb.Replace("?", String.Empty);
            sb.Replace("|", String.Empty);
            sb.Replace(":", String.Empty);
            sb.Replace(";", String.Empty);
            sb.Replace("'", String.Empty);
            sb.Replace(@"""""", String.Empty);
            sb.Replace("~", String.Empty);
            sb.Replace(");", String.Empty);
            sb.Replace("(", String.Empty);
            sb.Replace(")", String.Empty);
            sb.Replace("-", String.Empty);
            sb.Replace(" ", String.Empty);
            diskName = sb.ToString();

            if (CurrentProject.Options.BackupPath.Length > 0)
            {
                // An existing device with the same name is dropped first; the DELFILE argument
                // also deletes its physical file.
                sbDisk.AppendFormat("IF (SELECT Count(*) FROM {0} WHERE name = '{1}') > 0\r\n", SysdevicesTableName, diskName);
                sbDisk.AppendFormat("BEGIN\r\n\tEXEC sp_dropdevice '{0}', 'DELFILE'\r\nEND\r\n", diskName);
                // Trailing backslashes are trimmed so exactly one separator precedes the file
                // name, and single quotes in the path are doubled for the T-SQL literal;
                // C:\Backups\ yields C:\Backups\ followed by diskName and .bak.
                sbDisk.AppendFormat("EXEC sp_addumpdevice @devtype = 'disk', @logicalname = '{0}', @physicalname = '{1}\\{2}.bak'\r\n", diskName, CurrentProject.Options.BackupPath.TrimEnd('\\').Replace("'", "''"), diskName);
                sbDisk.Append("\r\nGO\r\n\r\n");

                // Records the physical file name for callers, built with Path.Combine from the
                // configured path.
                BackupFilepath = Path.Combine(CurrentProject.Options.BackupPath, diskName) + ".bak";
            }

            return sbDisk.ToString();
        }
        
        /// <summary>
        /// Returns an empty string while appendKillStatement is false. Otherwise it emits one
        /// dynamic batch that opens a cursor over sysprocesses joined to sysdatabases for dbName
        /// and runs KILL for each matching spid.
        /// </summary>
        private string GetKillScript(string dbName)
        {
            if (!appendKillStatement)
                return "";

            StringBuilder sb = new StringBuilder("");
            
            sb.Append(CommentsHelper.GetCommentAndPrint(CurrentProject.Options, CommentKillUsers));
            
            // The whole batch is a single literal passed to sp_executesql, so every quote inside
            // it is doubled, and the KILL text is itself a nested literal.
            sb.Append("EXEC sp_executesql N'\r\n");
            sb.Append("DECLARE @spid smallint;\r\n");
            sb.Append("DECLARE @sql_string nvarchar(100);\r\n");
            sb.Append("DECLARE CRSPIDS CURSOR LOCAL FAST_FORWARD READ_ONLY FOR\r\n");
            sb.Append("\tSELECT N''KILL ''+CAST(p.spid AS varchar(10)) AS sql_string\r\n");
            sb.Append("\t\tFROM sysprocesses p INNER JOIN sysdatabases d ON p.dbid = d.dbid\r\n");
            // dbName sits two literal levels deep, so each quote becomes four: O'Brien is written
            // as O''''Brien, the outer literal reduces that to O''Brien, and the inner comparison
            // reads O'Brien.
            sb.AppendFormat("\t\tWHERE d.name = ''{0}'';\r\n", dbName.Replace("'", "''''"));
            sb.Append("OPEN CRSPIDS\r\n");
            sb.Append("FETCH CRSPIDS INTO @sql_string\r\n");
            sb.Append("WHILE @@FETCH_STATUS=0\r\n");
            sb.Append("BEGIN\r\n");
            sb.Append("\tEXEC sp_executesql @sql_string\r\n");
            sb.Append("\tFETCH CRSPIDS INTO @sql_string\r\n");
            sb.Append("END\r\n");
            sb.Append("'\r\n");
            sb.Append("\r\nGO\r\n\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// An instance method because its printed comment reads CurrentProject.Options. ROLLBACK
        /// IMMEDIATE rolls back other sessions' open transactions instead of waiting for them.
        /// </summary>
        private string GetSwitchToMultiUserScript(string dbName)
        {
            if (!appendSwitchToSingleUser)
                return "";

            StringBuilder sb = new StringBuilder("");

            sb.Append(CommentsHelper.GetCommentAndPrint(CurrentProject.Options, CommentSwitchToMultiUser));
            sb.AppendFormat("ALTER DATABASE {0}\r\n", SqlHelper.SquareQuoted(dbName));
            sb.Append("\tSET MULTI_USER\r\n");
            sb.Append("\tWITH ROLLBACK IMMEDIATE\r\n");

            sb.Append("\r\nGO\r\n\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// Static because, unlike the multi-user switch, it prints no comment and reads no project
        /// state.
        /// </summary>
        private static string GetSwitchToSingleUserScript(string dbName)
        {
            if (!appendSwitchToSingleUser)
                return "";

            StringBuilder sb = new StringBuilder("");
                                                
            sb.AppendFormat("ALTER DATABASE {0}\r\n", SqlHelper.SquareQuoted(dbName));
            sb.Append("\tSET SINGLE_USER\r\n");
            sb.Append("\tWITH ROLLBACK IMMEDIATE\r\n");
                                                                        
            sb.Append("\r\nGO\r\n\r\n");

            return sb.ToString();
        }
        #endregion
    }
}
