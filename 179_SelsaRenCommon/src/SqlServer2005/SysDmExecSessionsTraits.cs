/*
 * Holds compile-time metadata for the sys.dm_exec_sessions view: its quoted full name, schema,
 * bare name, fixed integer id, type code and four flags, then 1-based positions for its 46
 * columns. Like the other traits classes in this namespace, it has only const members. Their
 * values are compiled into callers, so those callers must be rebuilt after any change here.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_exec_sessions
    public static class SysDmExecSessionsTraits
    {
        #region meta information

        /// <summary>
        /// Ready to place directly in a FROM clause; it equals SCHEMA and NAME, each in brackets,
        /// joined by a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_sessions]";
        public const int ID = -651118071;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_sessions";
        /// <summary>
        /// "V" marks a view, so it is selected from by name with no arguments.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ids 1 to 46 are consecutive. A column can sit at a different position than a column of
        /// the same name in another view: STATUS is 12 here but 4 in sys.dm_exec_requests, and
        /// CPU_TIME is 14 here but 24 there. Always take the constant from the class of the view
        /// being queried. With a 0-based reader over all columns in order, LOGIN_NAME_COLUMN_ID 9
        /// is read at ordinal 8.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int LOGIN_TIME_COLUMN_ID = 2;
        public const int HOST_NAME_COLUMN_ID = 3;
        public const int PROGRAM_NAME_COLUMN_ID = 4;
        public const int HOST_PROCESS_ID_COLUMN_ID = 5;
        public const int CLIENT_VERSION_COLUMN_ID = 6;
        public const int CLIENT_INTERFACE_NAME_COLUMN_ID = 7;
        public const int SECURITY_ID_COLUMN_ID = 8;
        public const int LOGIN_NAME_COLUMN_ID = 9;
        public const int NT_DOMAIN_COLUMN_ID = 10;
        public const int NT_USER_NAME_COLUMN_ID = 11;
        public const int STATUS_COLUMN_ID = 12;
        public const int CONTEXT_INFO_COLUMN_ID = 13;
        public const int CPU_TIME_COLUMN_ID = 14;
        public const int MEMORY_USAGE_COLUMN_ID = 15;
        public const int TOTAL_SCHEDULED_TIME_COLUMN_ID = 16;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 17;
        public const int ENDPOINT_ID_COLUMN_ID = 18;
        public const int LAST_REQUEST_START_TIME_COLUMN_ID = 19;
        public const int LAST_REQUEST_END_TIME_COLUMN_ID = 20;
        public const int READS_COLUMN_ID = 21;
        public const int WRITES_COLUMN_ID = 22;
        public const int LOGICAL_READS_COLUMN_ID = 23;
        public const int IS_USER_PROCESS_COLUMN_ID = 24;
        public const int TEXT_SIZE_COLUMN_ID = 25;
        public const int LANGUAGE_COLUMN_ID = 26;
        public const int DATE_FORMAT_COLUMN_ID = 27;
        public const int DATE_FIRST_COLUMN_ID = 28;
        public const int QUOTED_IDENTIFIER_COLUMN_ID = 29;
        public const int ARITHABORT_COLUMN_ID = 30;
        public const int ANSI_NULL_DFLT_ON_COLUMN_ID = 31;
        public const int ANSI_DEFAULTS_COLUMN_ID = 32;
        public const int ANSI_WARNINGS_COLUMN_ID = 33;
        public const int ANSI_PADDING_COLUMN_ID = 34;
        public const int ANSI_NULLS_COLUMN_ID = 35;
        public const int CONCAT_NULL_YIELDS_NULL_COLUMN_ID = 36;
        public const int TRANSACTION_ISOLATION_LEVEL_COLUMN_ID = 37;
        public const int LOCK_TIMEOUT_COLUMN_ID = 38;
        public const int DEADLOCK_PRIORITY_COLUMN_ID = 39;
        public const int ROW_COUNT_COLUMN_ID = 40;
        public const int PREV_ERROR_COLUMN_ID = 41;
        public const int ORIGINAL_SECURITY_ID_COLUMN_ID = 42;
        public const int ORIGINAL_LOGIN_NAME_COLUMN_ID = 43;
        public const int LAST_SUCCESSFUL_LOGON_COLUMN_ID = 44;
        public const int LAST_UNSUCCESSFUL_LOGON_COLUMN_ID = 45;
        public const int UNSUCCESSFUL_LOGONS_COLUMN_ID = 46;

        #endregion
    }
}
