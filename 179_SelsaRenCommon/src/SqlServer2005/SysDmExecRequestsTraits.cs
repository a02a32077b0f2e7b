/*
 * Holds compile-time metadata for the sys.dm_exec_requests dynamic management view: its
 * bracket-quoted full name, schema and bare name, a fixed integer id, the object type code and
 * four classification flags, then one constant per column giving that column's 1-based position.
 * No member runs any code. Callers read these values to build queries against the view or to find
 * a column by its position. Every member is const, so the C# compiler copies each value into the
 * calling assembly, and a change here reaches those callers only after they are rebuilt.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_exec_requests
    public static class SysDmExecRequestsTraits
    {
        #region meta information

        /// <summary>
        /// Already bracket-quoted as schema and name, so it can go straight into SQL text; it is
        /// SCHEMA and NAME below written as [sys].[dm_exec_requests].
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_requests]";
        public const int ID = -979629760;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_requests";
        /// <summary>
        /// "V" is the SQL Server object type code for a view.
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// All four classification flags are false for this view.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Column ids run from 1 to 50 with no gaps, in the view's column order. SqlDataReader
        /// ordinals start at 0, so when a query selects every column in this order, subtract one:
        /// START_TIME_COLUMN_ID 3 is read at ordinal 2, and READS_COLUMN_ID 28 at ordinal 27.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int REQUEST_ID_COLUMN_ID = 2;
        public const int START_TIME_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int COMMAND_COLUMN_ID = 5;
        public const int SQL_HANDLE_COLUMN_ID = 6;
        public const int STATEMENT_START_OFFSET_COLUMN_ID = 7;
        public const int STATEMENT_END_OFFSET_COLUMN_ID = 8;
        public const int PLAN_HANDLE_COLUMN_ID = 9;
        public const int DATABASE_ID_COLUMN_ID = 10;
        public const int USER_ID_COLUMN_ID = 11;
        public const int CONNECTION_ID_COLUMN_ID = 12;
        public const int BLOCKING_SESSION_ID_COLUMN_ID = 13;
        public const int WAIT_TYPE_COLUMN_ID = 14;
        public const int WAIT_TIME_COLUMN_ID = 15;
        public const int LAST_WAIT_TYPE_COLUMN_ID = 16;
        public const int WAIT_RESOURCE_COLUMN_ID = 17;
        public const int OPEN_TRANSACTION_COUNT_COLUMN_ID = 18;
        public const int OPEN_RESULTSET_COUNT_COLUMN_ID = 19;
        public const int TRANSACTION_ID_COLUMN_ID = 20;
        public const int CONTEXT_INFO_COLUMN_ID = 21;
        public const int PERCENT_COMPLETE_COLUMN_ID = 22;
        public const int ESTIMATED_COMPLETION_TIME_COLUMN_ID = 23;
        public const int CPU_TIME_COLUMN_ID = 24;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 25;
        public const int SCHEDULER_ID_COLUMN_ID = 26;
        public const int TASK_ADDRESS_COLUMN_ID = 27;
        public const int READS_COLUMN_ID = 28;
        public const int WRITES_COLUMN_ID = 29;
        public const int LOGICAL_READS_COLUMN_ID = 30;
        public const int TEXT_SIZE_COLUMN_ID = 31;
        public const int LANGUAGE_COLUMN_ID = 32;
        public const int DATE_FORMAT_COLUMN_ID = 33;
        public const int DATE_FIRST_COLUMN_ID = 34;
        public const int QUOTED_IDENTIFIER_COLUMN_ID = 35;
        public const int ARITHABORT_COLUMN_ID = 36;
        public const int ANSI_NULL_DFLT_ON_COLUMN_ID = 37;
        public const int ANSI_DEFAULTS_COLUMN_ID = 38;
        public const int ANSI_WARNINGS_COLUMN_ID = 39;
        public const int ANSI_PADDING_COLUMN_ID = 40;
        public const int ANSI_NULLS_COLUMN_ID = 41;
        public const int CONCAT_NULL_YIELDS_NULL_COLUMN_ID = 42;
        public const int TRANSACTION_ISOLATION_LEVEL_COLUMN_ID = 43;
        public const int LOCK_TIMEOUT_COLUMN_ID = 44;
        public const int DEADLOCK_PRIORITY_COLUMN_ID = 45;
        public const int ROW_COUNT_COLUMN_ID = 46;
        public const int PREV_ERROR_COLUMN_ID = 47;
        public const int NEST_LEVEL_COLUMN_ID = 48;
        public const int GRANTED_QUERY_MEMORY_COLUMN_ID = 49;
        public const int EXECUTING_MANAGED_CODE_COLUMN_ID = 50;

        #endregion
    }
}
