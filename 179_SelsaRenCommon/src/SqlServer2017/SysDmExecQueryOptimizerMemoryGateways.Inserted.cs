/*
 * Defines constants that name sys.dm_exec_query_optimizer_memory_gateways and number its eight
 * columns from 1 to 8, for callers that refer to them by symbol.
 */
using System.Dynamic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecQueryOptimizerMemoryGatewaysTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_optimizer_memory_gateways]";
        public const int ID = -959262707;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_optimizer_memory_gateways";
        /// <summary>
        /// V is the sys.objects type code for a view.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int POOL_ID_COLUMN_ID = 1;

        /// <summary>
        /// NAME_COLUMN_ID is the id of column 2 of this view. The NAME constant above is the view's
        /// own name and is not a column.
        /// </summary>
        public const int NAME_COLUMN_ID = 2;

        public const int MAX_COUNT_COLUMN_ID = 3;

        public const int ACTIVE_COUNT_COLUMN_ID = 4;

        public const int WAITER_COUNT_COLUMN_ID = 5;

        public const int THRESHOLD_FACTOR_COLUMN_ID = 6;

        public const int THRESHOLD_COLUMN_ID = 7;

        public const int IS_ACTIVE_COLUMN_ID = 8;

    }
}
