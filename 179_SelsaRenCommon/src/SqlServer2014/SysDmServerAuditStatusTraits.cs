/*
 * Constants naming the server audit status view and numbering its eight columns 1 to 8; the class
 * only stores values and has no behaviour.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_server_audit_statusTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmServerAuditStatusTraits
    {
        /// <summary>
        /// Bracketed form of SCHEMA and NAME, kept in step with them by hand.
        /// </summary>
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
        /// STATUS and STATUS_DESC are columns 3 and 4 here, while the server services traits class
        /// places them at 4 and 5.
        /// </summary>
        public const int STATUS_COLUMN_ID = 3;
        public const int STATUS_DESC_COLUMN_ID = 4;
        public const int STATUS_TIME_COLUMN_ID = 5;
        public const int EVENT_SESSION_ADDRESS_COLUMN_ID = 6;
        public const int AUDIT_FILE_PATH_COLUMN_ID = 7;
        public const int AUDIT_FILE_SIZE_COLUMN_ID = 8;
    }
}
