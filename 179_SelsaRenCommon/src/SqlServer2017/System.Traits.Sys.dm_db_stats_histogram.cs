/*
 * Describes sys.dm_db_stats_histogram with constants: its name parts and object id, its type code,
 * four false flags, and eight column ordinals, one for each histogram step field.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbStatsHistogramTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_stats_histogram]";
        public const int ID = -223773163;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_stats_histogram";
        /// <summary>
        /// The nearby views use "V", but TYPE here is "IF", the sys.objects code for an inline
        /// table-valued function.
        /// </summary>
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// OBJECT_ID and STATS_ID are the first two ordinals here, as they are in the two
        /// stats-properties classes.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int STATS_ID_COLUMN_ID = 2;
        public const int STEP_NUMBER_COLUMN_ID = 3;
        public const int RANGE_HIGH_KEY_COLUMN_ID = 4;
        public const int RANGE_ROWS_COLUMN_ID = 5;
        public const int EQUAL_ROWS_COLUMN_ID = 6;
        public const int DISTINCT_RANGE_ROWS_COLUMN_ID = 7;
        public const int AVERAGE_RANGE_ROWS_COLUMN_ID = 8;
    }
}
