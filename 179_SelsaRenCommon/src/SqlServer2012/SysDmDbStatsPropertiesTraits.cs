/*
 * Holds, as constants, the metadata for [sys].[dm_db_stats_properties], typed IF, the sys.objects
 * code for an inline table-valued function, with its names, object id, kind flags and the 1-based
 * positions of eight result columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmDbStatsPropertiesTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_stats_properties]";
        public const int ID = -644579219;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_stats_properties";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// OBJECT_ID is the first column here but the second in SysDmDbPartitionStatsTraits; use
        /// the constant of the class that matches the object being read.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int STATS_ID_COLUMN_ID = 2;
        public const int LAST_UPDATED_COLUMN_ID = 3;
        public const int ROWS_COLUMN_ID = 4;
        public const int ROWS_SAMPLED_COLUMN_ID = 5;
        public const int STEPS_COLUMN_ID = 6;
        public const int UNFILTERED_ROWS_COLUMN_ID = 7;
        public const int MODIFICATION_COUNTER_COLUMN_ID = 8;
    } // end of public class SysDmDbStatsPropertiesTraits 
} //end of SelsaRen.Common.SqlServer2012
