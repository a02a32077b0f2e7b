/*
 * Names the sys.dm_server_audit_status view and numbers its eight columns from 1 to 8.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmServerAuditStatusTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_server_audit_status]";
        public const int ID = -119413159;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_server_audit_status";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int AUDIT_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// STATUS_COLUMN_ID also exists in other traits classes with other values, such as 2 for
        /// dm_os_workers. If two such classes are brought in with using static, an unqualified
        /// STATUS_COLUMN_ID is ambiguous, so it is read through the class name.
        /// </summary>
        public const int STATUS_COLUMN_ID = 3;
        public const int STATUS_DESC_COLUMN_ID = 4;
        public const int STATUS_TIME_COLUMN_ID = 5;
        public const int EVENT_SESSION_ADDRESS_COLUMN_ID = 6;
        public const int AUDIT_FILE_PATH_COLUMN_ID = 7;
        public const int AUDIT_FILE_SIZE_COLUMN_ID = 8;
    }
}
