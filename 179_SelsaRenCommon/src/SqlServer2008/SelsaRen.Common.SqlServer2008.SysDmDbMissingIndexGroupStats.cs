/*
 * Describes the SQL Server object [sys].[dm_db_missing_index_group_stats] through constants only,
 * with no state or methods. It records the quoted full name, schema, name, numeric ID and type
 * code "V". It also gives each of its fourteen columns a fixed 1-based ordinal that callers can
 * use in place of the column name.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmDbMissingIndexGroupStatsTraits
    {
        #region Constants
        

        public const string FULL_NAME = "[sys].[dm_db_missing_index_group_stats]";

        public const int ID = -185662232;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_missing_index_group_stats";
        public const string TYPE = "V";
          
        /// <summary>
        /// All four kind flags are false, in line with the "V" type code rather than any table
        /// kind.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// Ordinals 1 to 14 are contiguous. The user counters at 3–6 follow the same order as the
        /// system counters at 9–12: seeks, scans, last seek, last scan.
        /// </summary>
        public const int GROUP_HANDLE_COLUMN_ID = 1;
        
        public const int UNIQUE_COMPILES_COLUMN_ID = 2;
        
        public const int USER_SEEKS_COLUMN_ID = 3;
        
        public const int USER_SCANS_COLUMN_ID = 4;
        
        public const int LAST_USER_SEEK_COLUMN_ID = 5;
        
        public const int LAST_USER_SCAN_COLUMN_ID = 6;
        
        public const int AVG_TOTAL_USER_COST_COLUMN_ID = 7;
        
        public const int AVG_USER_IMPACT_COLUMN_ID = 8;
        
        public const int SYSTEM_SEEKS_COLUMN_ID = 9;
        
        public const int SYSTEM_SCANS_COLUMN_ID = 10;
        
        public const int LAST_SYSTEM_SEEK_COLUMN_ID = 11;
        
        public const int LAST_SYSTEM_SCAN_COLUMN_ID = 12;
        
        public const int AVG_TOTAL_SYSTEM_COST_COLUMN_ID = 13;
        
        public const int AVG_SYSTEM_IMPACT_COLUMN_ID = 14;
        #endregion



        #endregion



    }

}
