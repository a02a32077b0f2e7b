/*
 * Constants for the [sys].[sysaltfiles] object. It is typed V with a negative ID and false flags,
 * even though its name follows the sys-prefixed style of the S-typed classes.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysaltfilesTraits
    {
        public const string FULL_NAME = "[sys].[sysaltfiles]";
        public const int ID = -192;
        public const string SCHEMA = "sys";
        public const string NAME = "sysaltfiles";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int FILEID_COLUMN_ID = 1;
        public const int GROUPID_COLUMN_ID = 2;
        public const int SIZE_COLUMN_ID = 3;
        public const int MAXSIZE_COLUMN_ID = 4;
        public const int GROWTH_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
        public const int PERF_COLUMN_ID = 7;
        public const int DBID_COLUMN_ID = 8;
        /// <summary>
        /// NAME sits at 9 here, near the end, rather than at 1 as in the service and synonym
        /// classes. FILENAME follows at 10.
        /// </summary>
        public const int NAME_COLUMN_ID = 9;
        public const int FILENAME_COLUMN_ID = 10;
    }
}
