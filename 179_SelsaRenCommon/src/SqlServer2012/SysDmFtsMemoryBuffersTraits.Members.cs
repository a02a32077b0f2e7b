/*
 * Compile-time constants describing one SQL Server system view: its bracket-quoted and split
 * names, type code, four flags and the 1-based position of each of its seven columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_fts_memory_buffers]
    public static class SysDmFtsMemoryBuffersTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]", so an edit to SCHEMA or NAME must be repeated
        /// here.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_fts_memory_buffers]";
        public const int ID = -599325421;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_memory_buffers";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int POOL_ID_COLUMN_ID = 1;
        public const int MEMORY_ADDRESS_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int IS_FREE_COLUMN_ID = 4;
        public const int ROW_COUNT_COLUMN_ID = 5;
        public const int BYTES_USED_COLUMN_ID = 6;
        public const int PERCENT_USED_COLUMN_ID = 7;
    }
}
