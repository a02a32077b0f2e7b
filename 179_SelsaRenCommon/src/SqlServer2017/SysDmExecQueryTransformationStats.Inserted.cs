/*
 * Defines constants that name sys.dm_exec_query_transformation_stats and number its six columns
 * from 1 to 6, for callers that refer to them by symbol.
 */
using System.Dynamic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecQueryTransformationStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_transformation_stats]";
        public const int ID = -198963827;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_transformation_stats";
        /// <summary>
        /// V is the sys.objects type code for a view.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// NAME_COLUMN_ID is the id of the view's first column. It is separate from the NAME
        /// constant, which holds the view's own name.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;

        public const int PROMISE_TOTAL_COLUMN_ID = 2;

        public const int PROMISE_AVG_COLUMN_ID = 3;

        public const int PROMISED_COLUMN_ID = 4;

        public const int BUILT_SUBSTITUTE_COLUMN_ID = 5;

        public const int SUCCEEDED_COLUMN_ID = 6;

    }
}
