/*
 * Describes the view [sys].[query_store_plan] through constants: its bracketed full name, schema
 * and short name, a negative ID, the type code "V", four false category flags, and the 1-based
 * positions of 21 columns. Nothing is computed; every value is a literal.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysQueryStorePlanTraits
    {
        public const string FULL_NAME = "[sys].[query_store_plan]";
        public const int ID = -537;
        public const string SCHEMA = "sys";
        public const string NAME = "query_store_plan";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// PLAN_ID_COLUMN_ID is 1 here but 2 in SysQueryStoreRuntimeStatsTraits, so take each
        /// position from the class of the view being read.
        /// </summary>
        public const int PLAN_ID_COLUMN_ID = 1;
        public const int QUERY_ID_COLUMN_ID = 2;
        public const int PLAN_GROUP_ID_COLUMN_ID = 3;
        public const int ENGINE_VERSION_COLUMN_ID = 4;
        public const int COMPATIBILITY_LEVEL_COLUMN_ID = 5;
        public const int QUERY_PLAN_HASH_COLUMN_ID = 6;
        public const int QUERY_PLAN_COLUMN_ID = 7;
        public const int IS_ONLINE_INDEX_PLAN_COLUMN_ID = 8;
        public const int IS_TRIVIAL_PLAN_COLUMN_ID = 9;
        public const int IS_PARALLEL_PLAN_COLUMN_ID = 10;
        public const int IS_FORCED_PLAN_COLUMN_ID = 11;
        public const int IS_NATIVELY_COMPILED_COLUMN_ID = 12;
        public const int FORCE_FAILURE_COUNT_COLUMN_ID = 13;
        public const int LAST_FORCE_FAILURE_REASON_COLUMN_ID = 14;
        public const int LAST_FORCE_FAILURE_REASON_DESC_COLUMN_ID = 15;
        /// <summary>
        /// The compile and execution columns take positions 16 to 21; inserting a column before
        /// them would shift every later constant up by one.
        /// </summary>
        public const int COUNT_COMPILES_COLUMN_ID = 16;
        public const int INITIAL_COMPILE_START_TIME_COLUMN_ID = 17;
        public const int LAST_COMPILE_START_TIME_COLUMN_ID = 18;
        public const int LAST_EXECUTION_TIME_COLUMN_ID = 19;
        public const int AVG_COMPILE_DURATION_COLUMN_ID = 20;
        public const int LAST_COMPILE_DURATION_COLUMN_ID = 21;
    }
}
