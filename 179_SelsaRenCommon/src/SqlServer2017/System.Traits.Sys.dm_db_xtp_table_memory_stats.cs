/*
 * Describes sys.dm_db_xtp_table_memory_stats with constants: its name parts, object id, view type
 * code, four false flags, and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbXtpTableMemoryStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_xtp_table_memory_stats]";
        public const int ID = -667123516;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_table_memory_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// Ordinals 2 to 5 are KB values in allocated/used pairs, table first (2, 3) and then
        /// indexes (4, 5).
        /// </summary>
        public const int MEMORY_ALLOCATED_FOR_TABLE_KB_COLUMN_ID = 2;
        public const int MEMORY_USED_BY_TABLE_KB_COLUMN_ID = 3;
        public const int MEMORY_ALLOCATED_FOR_INDEXES_KB_COLUMN_ID = 4;
        public const int MEMORY_USED_BY_INDEXES_KB_COLUMN_ID = 5;
    }
}
