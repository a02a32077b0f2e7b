/*
 * Names [sys].[dm_exec_query_optimizer_memory_gateways] and numbers its eight columns from 1,
 * POOL_ID through IS_ACTIVE.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecQueryOptimizerMemoryGatewaysTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_optimizer_memory_gateways]";
        public const int ID = -959262707;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_optimizer_memory_gateways";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int POOL_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int MAX_COUNT_COLUMN_ID = 3;
        public const int ACTIVE_COUNT_COLUMN_ID = 4;
        public const int WAITER_COUNT_COLUMN_ID = 5;
        /// <summary>
        /// THRESHOLD_FACTOR and THRESHOLD are separate columns at 6 and 7; the counts MAX, ACTIVE
        /// and WAITER sit just before them at 3 to 5.
        /// </summary>
        public const int THRESHOLD_FACTOR_COLUMN_ID = 6;
        public const int THRESHOLD_COLUMN_ID = 7;
        public const int IS_ACTIVE_COLUMN_ID = 8;
    }
}
#pragma warning restore 1591
