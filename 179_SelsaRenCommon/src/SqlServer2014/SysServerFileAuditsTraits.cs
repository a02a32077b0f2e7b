/*
 * Holds const metadata for sys.server_file_audits: bracketed and split names, an ID, a type code,
 * object-kind flags that are all false, and nineteen column positions, which callers read directly
 * with no state or call order.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_file_audits] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerFileAuditsTraits
    {
        public const string FULL_NAME = "[sys].[server_file_audits]";

        public const int ID = -260;

        public const string SCHEMA = "sys";
        public const string NAME = "server_file_audits";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions 1 through 13 repeat the server audits traits name for name, so an ordinal
        /// below 14 names the same column in both classes.
        /// </summary>
        public const int AUDIT_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int AUDIT_GUID_COLUMN_ID = 3;
        public const int CREATE_DATE_COLUMN_ID = 4;
        public const int MODIFY_DATE_COLUMN_ID = 5;
        public const int PRINCIPAL_ID_COLUMN_ID = 6;
        public const int TYPE_COLUMN_ID = 7;
        public const int TYPE_DESC_COLUMN_ID = 8;
        public const int ON_FAILURE_COLUMN_ID = 9;
        public const int ON_FAILURE_DESC_COLUMN_ID = 10;
        public const int IS_STATE_ENABLED_COLUMN_ID = 11;
        public const int QUEUE_DELAY_COLUMN_ID = 12;
        public const int PREDICATE_COLUMN_ID = 13;
        /// <summary>
        /// File-specific columns begin here at 14 and run to LOG_FILE_NAME at 19, while the server
        /// audits traits stop at 13.
        /// </summary>
        public const int MAX_FILE_SIZE_COLUMN_ID = 14;
        public const int MAX_ROLLOVER_FILES_COLUMN_ID = 15;
        public const int MAX_FILES_COLUMN_ID = 16;
        public const int RESERVE_DISK_SPACE_COLUMN_ID = 17;
        public const int LOG_FILE_PATH_COLUMN_ID = 18;
        public const int LOG_FILE_NAME_COLUMN_ID = 19;
    }

}
