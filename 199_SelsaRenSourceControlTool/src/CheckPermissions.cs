namespace SelsaRen.SourceControlTool
{
    using System;
    using System.Data;

    using SelsaRen.Common.Db;
    using SelsaRen.SourceControlTool.Properties;

    /// <summary>
    /// Perform database user permissions check on the selected database server and database using
    /// the passed credentials
    /// </summary>
    public class CheckPermissions
    {
        /// <summary>
        /// Default for non-Azure servers when no target database is given. It checks only the
        /// server-level CONTROL SERVER permission.
        /// </summary>
        private const string CHECK_LINK_PERMISSIONS = "SELECT HAS_PERMS_BY_NAME(null, null, 'CONTROL SERVER') AS 'Control server'";
        /// <summary>
        /// Runs against the connection's current database (DB_NAME()). Each column is one
        /// permission, and its alias is the text listed when that permission is missing.
        /// </summary>
        private const string CHECK_OLD_PERMISSIONS = "SELECT HAS_PERMS_BY_NAME(DB_NAME(), 'DATABASE', 'ALTER ANY DATABASE DDL TRIGGER') AS 'Alter any database DDL trigger' " +
                                                    ", HAS_PERMS_BY_NAME(DB_NAME(), 'DATABASE', 'SELECT') AS 'Select' " +
                                                    ", HAS_PERMS_BY_NAME(DB_NAME(), 'DATABASE', 'INSERT') AS 'Insert' " +
                                                    ", HAS_PERMS_BY_NAME(DB_NAME(), 'DATABASE', 'EXECUTE') AS 'Execute' " +
                                                    ", HAS_PERMS_BY_NAME(DB_NAME(), 'DATABASE', 'UPDATE') AS 'Update' " +
                                                    ", HAS_PERMS_BY_NAME(DB_NAME(), 'DATABASE', 'CONNECT') AS 'Connect' " +
                                                    ", HAS_PERMS_BY_NAME('dbo', 'SCHEMA', 'ALTER') AS 'Alter schema'";

        private readonly IDatabaseInfo m_session;
        private readonly ISqlDataContext m_sqlDataContext;
        private readonly bool m_isAzure;
        private readonly string m_dbWithFos;
        /// <summary>
        /// Format template where {0} is the target database name, which the caller escapes. The
        /// column aliases are what the user sees as missing permissions.
        /// </summary>
        private readonly string m_checkUserPermission = @"SELECT HAS_PERMS_BY_NAME('[{0}]', 'DATABASE', 'SELECT') AS 'Select' " +
                                                    ", HAS_PERMS_BY_NAME('[{0}]', 'DATABASE', 'INSERT') AS 'Insert' " +
                                                    ", HAS_PERMS_BY_NAME('[{0}]', 'DATABASE', 'EXECUTE') AS 'Execute' " +
                                                    ", HAS_PERMS_BY_NAME('[{0}]', 'DATABASE', 'UPDATE') AS 'Update' " +
                                                    ", HAS_PERMS_BY_NAME('[{0}]', 'DATABASE', 'CONNECT') AS 'Connect' " +
                                                    ", HAS_PERMS_BY_NAME('[{0}]', 'DATABASE', 'DELETE') AS 'Delete' " +
                                                    ", HAS_PERMS_BY_NAME(null, null, 'VIEW ANY DEFINITION') AS 'View any definition'";

        /// <summary>
        /// Initializes a new instance of the CheckPermissions class
        /// </summary>
        /// <param name="session">SelsaRen.Common.Db.IDatabaseInfo that contains connection string for database</param>
        /// <param name="isAzure">bool that signals if the database server where checking is located is Azure or not</param>
        /// <param name="dbWithExists">A database where the FOS will be or is deployed</param>
        public CheckPermissions(IDatabaseInfo session, bool isAzure, string dbWithExists)
        {
            m_session = session;
            // SqlDataContext opens its connection in its constructor, so an empty connection
            // string or an unreachable server throws here, not inside CheckPerms.
            m_sqlDataContext = new SqlDataContext(m_session.ConnectionString);

            m_isAzure = isAzure;
            m_dbWithFos = dbWithExists;
        }

        /// <summary>
        /// Formats a string that contains missing permissions for the database for shared source control
        /// </summary>
        /// <returns>Formatted string with missing permissions.</returns>
        public string CheckSharedPermissions()
        {
            string command = CHECK_LINK_PERMISSIONS;

            // Azure takes precedence over a target database name. Only non-Azure servers use the
            // per-database check.
            if (m_isAzure)
            {
                command = CHECK_OLD_PERMISSIONS;
            }
            else if (!string.IsNullOrEmpty(m_dbWithFos))
            {
                // Doubling "]" keeps the name inside the brackets, and doubling "'" keeps it
                // inside the string literal. For example, a]b'c becomes a]]b''c.
                command = string.Format(m_checkUserPermission, m_dbWithFos.Replace("]", "]]").Replace("'", "''"));
            }

            return CheckPerms(command, true);
        }

        /// <summary>
        /// Formats a string that contains missing permissions for the database for dedicated source control
        /// </summary>
        /// <returns>Formatted string with missing permissions.</returns>
        public string CheckDedicatedPermissions()
        {
            // On Azure the dedicated check is skipped. An empty string means nothing is reported
            // missing.
            if (m_isAzure)
                return string.Empty;

            return CheckPerms(CHECK_OLD_PERMISSIONS, false);
        }

        /// <summary>
        /// Formats a string that contains missing permissions for the database for selected source control
        /// </summary>
        /// <param name="command">Sql with which is checking a user permissions</param>
        /// <param name="isShared">Flag to know if check will be for shared or /dedicated/none source control</param>
        /// <returns>Formatted string with missing permissions.</returns>
        private string CheckPerms(string command, bool isShared)
        {
            try
            {
                var dataTable = m_sqlDataContext.GetTable(command, "Permissions");

                var permissions = string.Empty;
                var finalResult = string.Empty;

                foreach (DataRow row in dataTable.Rows)
                {
                    foreach (DataColumn col in dataTable.Columns)
                    {
                        // Only an explicit 0 counts as missing. A NULL result turns into an empty
                        // string here and is not listed.
                        if (row[col].ToString() == "0")
                        {
                            permissions += "\t\u2022 " + col.ColumnName + Environment.NewLine;
                        }
                    }

                    // Returns as soon as a row has nothing missing. The queries above produce a
                    // single row.
                    if (permissions == string.Empty)
                    {
                        return string.Empty;
                    }

                    // Drops the trailing Environment.NewLine, which is "\r\n" (2 characters) on
                    // Windows, so the last bullet has no line break.
                    permissions = permissions.Substring(0, permissions.Length - 2);

                    finalResult = string.Format("{0}", permissions);

                    if (isShared)
                    {
                        finalResult = string.Format("{0}", permissions);
                    }
                }

                return finalResult;
            }
            catch (Exception ex)
            {
                // Login failures are recognised by their message prefix and replaced with a
                // shorter resource text. Any other error message is returned as is, so callers
                // always get text rather than an exception.
                if (ex.Message.StartsWith(string.Format(Resources.SQL_LOGIN_FAILED, m_session.DatabaseName)))
                {
                    return string.Format(Resources.SQL_FORMATTED_LOGIN_FAILED, m_session.DatabaseName);
                }

                return ex.Message;
            }
        }
    }
}
