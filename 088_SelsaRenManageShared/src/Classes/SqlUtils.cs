/*
 * Static helpers that each open a DatabaseConnection from a SqlConnectionInfo, run one T-SQL
 * statement or query, and dispose the connection when done. They cover changing a column's type,
 * turning xp_cmdshell on or off and reading its state, listing databases, finding running backup
 * or restore requests for a database, reading the server version, detecting the Azure edition and
 * ending a session. Connect is always called outside any try block, so connection failures reach
 * the caller. Only AddColumn, GetProcessID and GetServerVersion catch and log later errors,
 * returning false, an empty list or null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Scripter;

namespace SelsaRen.Manage.Shared.Classes
{
    public class SqlUtils
    {
        /// <summary>
        /// Sets the specified column data type in the specified table
        /// </summary>
        /// <param name="sqlConnectionInfo">The sql connection info</param>
        /// <param name="database">Database name</param>
        /// <param name="table">Table name</param>
        /// <param name="column">Column name</param>
        /// <param name="type">Data type</param>
        public static bool AddColumn(SqlConnectionInfo sqlConnectionInfo, string database, string table,
            string column, string type)
        {
            // Matches one identifier: either a bare word, or a bracketed name in which ]] stands
            // for a literal closing bracket.
            string name = @"(\w+|\[([^\]]|\]\])+\])";
            // type must be one whole data type clause. It has an optional schema, optional
            // national, and a type name with optional varying or precision. Parentheses may hold a
            // length or max, a precision and scale, or content or document with a schema
            // collection. Optional collate, null or not null, and sparse may follow, e.g.
            // decimal(18, 2) not null. Anything else, including null, returns false without
            // connecting.
            if (!Regex.IsMatch(type ?? "", @"^\s*(" + name + @"\s*\.\s*)?(national\s+)?" + name + @"(\s+(varying|precision))?(\s*\(\s*((content|document)\s+)?(" + name +
                                           @"\s*\.\s*)?" + name + @"(\s*,\s*\d+)?\s*\))?(\s+collate\s+\w+)?(\s+(not\s+)?null)?(\s+sparse)?\s*$", RegexOptions.IgnoreCase))
            {
                return false;
            }
            // The statement alters an existing column and does not add one. The database, each
            // dot-separated part of the table name and the column go through
            // LoginScripts.QuoteIdentifier, and the checked type is appended unchanged. A null
            // table is split as an empty string.
            string query = "use " + LoginScripts.QuoteIdentifier(database) + " " + "ALTER TABLE" + " " +
                           string.Join(".", Array.ConvertAll((table ?? "").Split('.'), LoginScripts.QuoteIdentifier)) + " " + "ALTER COLUMN" + " " +
                           LoginScripts.QuoteIdentifier(column) + " " + type;
            using (DatabaseConnection connection = new DatabaseConnection(sqlConnectionInfo))
            {
                // A connection failure here throws to the caller instead of returning false.
                connection.Connect();
                try
                {
                    connection.ExecuteNonQuery(query);
                    return true;
                }
                catch (Exception ex)
                {
                    // Execution errors are logged and reported as false. True means the ALTER
                    // statement ran without error.
                    Logger.Exception(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Disables the Cmd Shell to be executed on a specified SQLServer instance as a service
        /// </summary>
        /// <param name="sqlConnectionInfo">The sql connection info</param>
        public static void DisableCmdShell(SqlConnectionInfo sqlConnectionInfo)
        {
            // Advanced options are shown first so that sp_configure can change xp_cmdshell. Each
            // RECONFIGURE WITH OVERRIDE applies the value set just before it, and advanced options
            // are hidden again at the end.
            string query = ("EXEC sp_configure 'show advanced options', 1; RECONFIGURE WITH OVERRIDE; EXEC sp_configure 'xp_cmdshell',0; RECONFIGURE WITH OVERRIDE; EXEC sp_configure 'show advanced options', 0; RECONFIGURE WITH OVERRIDE;");
            using (DatabaseConnection connection = new DatabaseConnection(sqlConnectionInfo))
            {
                connection.Connect();
                connection.ExecuteNonQuery(query);
            }
        }

        /// <summary>
        /// Enables the Cmd Shell to be executed on a specified SQLServer instance as a service
        /// </summary>
        /// <param name="sqlConnectionInfo">The sql connection info</param>
        public static void EnableCmdShell(SqlConnectionInfo sqlConnectionInfo)
        {
            // Uses the same sequence as DisableCmdShell, with xp_cmdshell set to 1.
            string query = ("EXEC sp_configure 'show advanced options', 1; RECONFIGURE WITH OVERRIDE; EXEC sp_configure 'xp_cmdshell',1; RECONFIGURE WITH OVERRIDE; EXEC sp_configure 'show advanced options', 0; RECONFIGURE WITH OVERRIDE;");
            using (DatabaseConnection connection = new DatabaseConnection(sqlConnectionInfo))
            {
                connection.Connect();
                connection.ExecuteNonQuery(query);
            }
        }

        /// <summary>
        /// Gets the names of all databases on a specified SQLServer instance
        /// </summary>
        /// <param name="sqlConnectionInf">The sql connection info</param>
        /// <returns>List with database name</returns>
        public static List<string> GetDatabaseNames(SqlConnectionInfo sqlConnectionInf)
        {
            using (DatabaseConnection connection = new DatabaseConnection(sqlConnectionInf))
            {
                connection.Connect();
                // The query has no ORDER BY, so names come back in whatever order the server
                // returns.
                string query = ("select name from sys.databases");
                List<string> databaseNames = new List<string>();
                using (SqlDataReader reader = connection.ExecuteReader(query))
                {
                    while (reader.Read())
                    {
                        databaseNames.Add(reader.GetString(0));
                    }
                }
                return databaseNames;
            }
        }

        /// <summary>
        /// Gets the session id of the process that uses this database
        /// </summary>
        /// <param name="sqlConnectionInfo">The sql connection info</param>
        /// <param name="dbName">Database name</param>
        /// <returns>CurrentJobInfo</returns>
        public static List<CurrentJobInfo> GetProcessID(SqlConnectionInfo sqlConnectionInfo, string dbName)
        {
            using (var connection = new DatabaseConnection(sqlConnectionInfo))
            {
                connection.Connect();
                // Finds requests whose command is RESTORE DATABASE or BACKUP DATABASE and whose
                // SQL text contains dbName, with single quotes doubled to keep the name inside the
                // LIKE literal. A null dbName formats as empty, so the pattern becomes %% and
                // every such request matches. estimated_completion_time is in milliseconds, and
                // the integer division /60/1000 turns it into whole minutes added to now, e.g.
                // 150000 gives 2.
                string query = string.Format(
                    @"SELECT session_id as SPID, DATEADD(n,(estimated_completion_time /60/1000),GETDATE()) as estimated_completion_time, start_time as startTime, percent_complete as percentDone
                                                FROM sys.dm_exec_requests r CROSS APPLY sys.dm_exec_sql_text(r.sql_handle) a 
                                                WHERE r.command in ('RESTORE DATABASE', 'BACKUP DATABASE')
                                                and a.text like '%{0}%'", dbName?.Replace("'", "''"));
                try
                {
                    List<CurrentJobInfo> jobInfos = new List<CurrentJobInfo>();
                    using (SqlDataReader reader = connection.ExecuteReader(query))
                    {

                        while (reader.Read())
                        {
                            CurrentJobInfo jobInfo = new CurrentJobInfo();
                            // Columns are read by position in SELECT order: SPID, estimated end,
                            // start time and percent done.
                            jobInfo.JobID = Convert.ToInt32(reader[0]);
                            jobInfo.EndTime = Convert.ToDateTime(reader[1]);
                            jobInfo.StartTime = Convert.ToDateTime(reader[2]);
                            // percent_complete is a real, and Convert.ToInt32 rounds it to the
                            // nearest integer with ties to even, e.g. 42.5 gives 42 and 43.5 gives
                            // 44.
                            jobInfo.PercentDone = Convert.ToInt32(reader[3]);

                            // A row is added only if the list doesn't already hold an equal entry,
                            // as judged by CurrentJobInfo's own equality.
                            if (!jobInfos.Contains(jobInfo))
                            {
                                jobInfos.Add(jobInfo);
                            }
                        }
                    }
                    return jobInfos;
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    // Query or read errors are logged and give an empty list, the same result as
                    // when no backup or restore is running.
                    return new List<CurrentJobInfo>();
                }


            }
        }

        /// <summary>
        /// Gets the server version
        /// </summary>
        /// <param name="connectionInfo"> The sql connection info</param>
        /// <returns>Server version</returns>
        public static string GetServerVersion(SqlConnectionInfo connectionInfo)
        {
            using (DatabaseConnection connection = new DatabaseConnection(connectionInfo))
            {
                connection.Connect();
                try
                {
                    // ServerVersion is read from the already opened connection. An error while
                    // reading it is logged and the method returns null.
                    return connection.ServerVersion;
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the status of the SQL Azure database  
        /// </summary>
        /// <param name="connectionInfo">The sql connection info</param>
        /// <returns>SQL Azure status</returns>
        public static bool IsAzure(SqlConnectionInfo connectionInfo)
        {
            using (DatabaseConnection connection = new DatabaseConnection(connectionInfo))
            {
                connection.Connect();
                // ServerProperty('Edition') returns a single row, and the loop keeps the last
                // value read.
                string query = ("SELECT ServerProperty('Edition')");
                string status = "";
                using (SqlDataReader reader = connection.ExecuteReader(query))
                {
                    while (reader.Read())
                    {
                        status = reader.GetString(0);
                    }
                    // Azure is recognized only by the exact, case-sensitive text SQL Azure. Any
                    // other edition returns false.
                    if (status.Equals("SQL Azure"))
                    {
                        return true;
                    }
                }


            }
            return false;
        }

        /// <summary>
        /// Gets the status of the command shell
        /// </summary>
        /// <param name="sqlConnectionInfo">The sql connection info</param>
        /// <returns>Cmd shell status</returns>
        public static bool IsCmdShellEnabled(SqlConnectionInfo sqlConnectionInfo)
        {
            bool status = false;
            // ISNULL falls back to value_in_use when value is null. A value of 1 means xp_cmdshell
            // is enabled.
            string query = ("SELECT CONVERT(INT, ISNULL(value, value_in_use)) AS config_value FROM sys.configurations WHERE  name = N'xp_cmdshell'");
            using (DatabaseConnection connection = new DatabaseConnection(sqlConnectionInfo))
            {
                connection.Connect();
                using (SqlDataReader reader = connection.ExecuteReader(query))
                {
                    while (reader.Read())
                    {
                        int result = Convert.ToInt32(reader.GetInt32(0));
                        // Any value other than 1 counts as disabled, and when no row comes back
                        // status stays false.
                        status = (result == 1 ? true : false);
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Kill a process by provided SPID
        /// </summary>
        /// <param name="sqlConnectionInfo">The sql connection info</param>
        /// <param name="id">SPID</param>
        /// <param name="dbName">Database name</param>
        public static void KillProcess(SqlConnectionInfo sqlConnectionInfo, int id, string dbName)
        {
            using (DatabaseConnection connection = new DatabaseConnection(sqlConnectionInfo))
            {
                connection.Connect();
                // The SPID is formatted into the statement, e.g. id 57 gives KILL 57, which ends
                // that session on the server.
                string query = string.Format("KILL {0}", id);
                connection.ExecuteNonQuery(query);
            }
        }
    }
}
