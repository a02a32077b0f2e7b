/*
 * Holds constants that name the [sys].[dm_db_xtp_table_memory_stats] view and number its five
 * columns. The class is static, has no state and holds only consts.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmDbXtpTableMemoryStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_xtp_table_memory_stats]";
        public const Int32 ID = -667123516;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_table_memory_stats";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids 1 to 5. The allocated and used sizes alternate, so the table pair is at 2 and 3 and
        /// the index pair is at 4 and 5.
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;
        public const Int32 MEMORY_ALLOCATED_FOR_TABLE_KB_COLUMN_ID = 2;
        public const Int32 MEMORY_USED_BY_TABLE_KB_COLUMN_ID = 3;
        public const Int32 MEMORY_ALLOCATED_FOR_INDEXES_KB_COLUMN_ID = 4;
        public const Int32 MEMORY_USED_BY_INDEXES_KB_COLUMN_ID = 5;
    }
}
