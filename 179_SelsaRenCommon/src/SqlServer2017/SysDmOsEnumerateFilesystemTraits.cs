/*
 * Constants for a 15-column system object of type IF: its quoted full name, fixed id, gapless
 * 1-based ordinals, schema, bare name, type code and four classification flags, all const and
 * inlined into callers at compile time.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmOsEnumerateFilesystemTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_enumerate_filesystem]";
        public const int ID = -284025712;

        /// <summary>
        /// Ordinals follow declaration order from 1 to 15. FULL_FILESYSTEM_PATH, PARENT_DIRECTORY
        /// and FILE_OR_DIRECTORY_NAME are three distinct columns at 1, 2 and 3.
        /// </summary>
        public const int FULL_FILESYSTEM_PATH_COLUMN_ID = 1;
        public const int PARENT_DIRECTORY_COLUMN_ID = 2;
        public const int FILE_OR_DIRECTORY_NAME_COLUMN_ID = 3;
        public const int LEVEL_COLUMN_ID = 4;
        public const int IS_DIRECTORY_COLUMN_ID = 5;
        public const int IS_READ_ONLY_COLUMN_ID = 6;
        public const int IS_SYSTEM_COLUMN_ID = 7;
        public const int IS_HIDDEN_COLUMN_ID = 8;
        public const int HAS_INTEGRITY_STREAM_COLUMN_ID = 9;
        public const int IS_TEMPORARY_COLUMN_ID = 10;
        public const int IS_SPARSE_COLUMN_ID = 11;
        public const int CREATION_TIME_COLUMN_ID = 12;
        public const int LAST_ACCESS_TIME_COLUMN_ID = 13;
        public const int LAST_WRITE_TIME_COLUMN_ID = 14;
        public const int SIZE_IN_BYTES_COLUMN_ID = 15;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_enumerate_filesystem";
        /// <summary>
        /// IF is the sys.objects type code for an inline table-valued function.
        /// </summary>
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
