/*
 * Identity constants for the sys.dm_server_memory_dumps view, plus numbers 1 to 3 for its three
 * columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmServerMemoryDumpsTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_server_memory_dumps]";
        public const int ID = -588755688;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_server_memory_dumps";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// FILENAME is column 1 here but 9 in the server services traits. Each class numbers only
        /// its own view.
        /// </summary>
        public const int FILENAME_COLUMN_ID = 1;
        public const int CREATION_TIME_COLUMN_ID = 2;
        public const int SIZE_IN_BYTES_COLUMN_ID = 3;
    }
}
