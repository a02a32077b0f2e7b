/*
 * Holds compile-time constants that describe the SQL Server system view [sys].[dm_exec_sessions]:
 * its bracketed full name, schema, bare name, object type code, four boolean flags and the ordinal
 * of each of its fifty columns. Nothing here runs or keeps state, and callers read the values
 * directly. Because they are const, the C# compiler copies them into every assembly that uses
 * them, so a changed value only takes effect once those assemblies are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmExecSessionsTraits
    {
        /// <summary>
        /// Bracketed two-part name made from SCHEMA and NAME below: "[" + "sys" + "].[" +
        /// "dm_exec_sessions" + "]". Nothing derives it from them, so if either part changes this
        /// string must be edited to match.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_sessions]";

        /// <summary>
        /// Fixed signed identifier for the object, held as an int. The value is used as given and
        /// is not computed from the name.
        /// </summary>
        public const int ID = -651118071;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_exec_sessions";

        /// <summary>
        /// SQL Server object type code: "V" marks a view, as opposed to the "IF" used by the inline
        /// table-valued function classes in this namespace.
        /// </summary>
        public const string TYPE = "V";

        /// <summary>
        /// The four flags from here down are all false for this view.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ordinals are 1-based and run without gaps from 1 to 50 in declaration order. A
        /// zero-based index is the ordinal minus one, so LOGIN_NAME_COLUMN_ID 9 maps to index 8.
        /// </summary>
        public const Int32 SESSION_ID_COLUMN_ID = 1;

        public const Int32 LOGIN_TIME_COLUMN_ID = 2;

        public const Int32 HOST_NAME_COLUMN_ID = 3;

        public const Int32 PROGRAM_NAME_COLUMN_ID = 4;

        public const Int32 HOST_PROCESS_ID_COLUMN_ID = 5;

        public const Int32 CLIENT_VERSION_COLUMN_ID = 6;

        public const Int32 CLIENT_INTERFACE_NAME_COLUMN_ID = 7;

        public const Int32 SECURITY_ID_COLUMN_ID = 8;

        public const Int32 LOGIN_NAME_COLUMN_ID = 9;

        public const Int32 NT_DOMAIN_COLUMN_ID = 10;

        public const Int32 NT_USER_NAME_COLUMN_ID = 11;

        public const Int32 STATUS_COLUMN_ID = 12;

        public const Int32 CONTEXT_INFO_COLUMN_ID = 13;

        public const Int32 CPU_TIME_COLUMN_ID = 14;

        public const Int32 MEMORY_USAGE_COLUMN_ID = 15;

        public const Int32 TOTAL_SCHEDULED_TIME_COLUMN_ID = 16;

        public const Int32 TOTAL_ELAPSED_TIME_COLUMN_ID = 17;

        public const Int32 ENDPOINT_ID_COLUMN_ID = 18;

        public const Int32 LAST_REQUEST_START_TIME_COLUMN_ID = 19;

        public const Int32 LAST_REQUEST_END_TIME_COLUMN_ID = 20;

        public const Int32 READS_COLUMN_ID = 21;

        public const Int32 WRITES_COLUMN_ID = 22;

        public const Int32 LOGICAL_READS_COLUMN_ID = 23;

        public const Int32 IS_USER_PROCESS_COLUMN_ID = 24;

        public const Int32 TEXT_SIZE_COLUMN_ID = 25;

        public const Int32 LANGUAGE_COLUMN_ID = 26;

        public const Int32 DATE_FORMAT_COLUMN_ID = 27;

        public const Int32 DATE_FIRST_COLUMN_ID = 28;

        public const Int32 QUOTED_IDENTIFIER_COLUMN_ID = 29;

        public const Int32 ARITHABORT_COLUMN_ID = 30;

        public const Int32 ANSI_NULL_DFLT_ON_COLUMN_ID = 31;

        public const Int32 ANSI_DEFAULTS_COLUMN_ID = 32;

        public const Int32 ANSI_WARNINGS_COLUMN_ID = 33;

        public const Int32 ANSI_PADDING_COLUMN_ID = 34;

        public const Int32 ANSI_NULLS_COLUMN_ID = 35;

        public const Int32 CONCAT_NULL_YIELDS_NULL_COLUMN_ID = 36;

        public const Int32 TRANSACTION_ISOLATION_LEVEL_COLUMN_ID = 37;

        public const Int32 LOCK_TIMEOUT_COLUMN_ID = 38;

        public const Int32 DEADLOCK_PRIORITY_COLUMN_ID = 39;

        public const Int32 ROW_COUNT_COLUMN_ID = 40;

        public const Int32 PREV_ERROR_COLUMN_ID = 41;

        public const Int32 ORIGINAL_SECURITY_ID_COLUMN_ID = 42;

        public const Int32 ORIGINAL_LOGIN_NAME_COLUMN_ID = 43;

        public const Int32 LAST_SUCCESSFUL_LOGON_COLUMN_ID = 44;

        public const Int32 LAST_UNSUCCESSFUL_LOGON_COLUMN_ID = 45;

        public const Int32 UNSUCCESSFUL_LOGONS_COLUMN_ID = 46;

        public const Int32 GROUP_ID_COLUMN_ID = 47;

        public const Int32 DATABASE_ID_COLUMN_ID = 48;

        public const Int32 AUTHENTICATING_DATABASE_ID_COLUMN_ID = 49;

        /// <summary>
        /// The highest ordinal, 50, equals the number of column constants in this class.
        /// </summary>
        public const Int32 OPEN_TRANSACTION_COUNT_COLUMN_ID = 50;
    }
}
