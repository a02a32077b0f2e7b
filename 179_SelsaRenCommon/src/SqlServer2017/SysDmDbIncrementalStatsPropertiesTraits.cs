/*
 * Records the incremental statistics properties function in the sys schema: its full, schema and
 * bare names, type code, four false flags and the positions of its nine columns, which run 1 to 9
 * in result order.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbIncrementalStatsPropertiesTraits
    {
        /// <summary>
        /// Keep this equal to SCHEMA and NAME in brackets joined by a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_incremental_stats_properties]";

        public const int ID = -280166929;

        public const string SCHEMA = "sys";
    
        public const string NAME = @"dm_db_incremental_stats_properties";
    
        /// <summary>
        /// The same "IF" code appears in the other function classes, such as the page-allocation
        /// and log-info traits.
        /// </summary>
        public const string TYPE = @"IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Object, stats and partition number take positions 1 to 3 and identify one row.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;

        public const int STATS_ID_COLUMN_ID = 2;

        public const int PARTITION_NUMBER_COLUMN_ID = 3;

        public const int LAST_UPDATED_COLUMN_ID = 4;

        /// <summary>
        /// Row figures follow at 5, 6 and 8, with the step count at 7 between the sampled and
        /// unfiltered rows.
        /// </summary>
        public const int ROWS_COLUMN_ID = 5;

        public const int ROWS_SAMPLED_COLUMN_ID = 6;

        public const int STEPS_COLUMN_ID = 7;

        public const int UNFILTERED_ROWS_COLUMN_ID = 8;

        public const int MODIFICATION_COUNTER_COLUMN_ID = 9;

    } /* SysDmDbIncrementalStatsPropertiesTraits */

} /* SelsaRen.Common.SqlServer2017 */
