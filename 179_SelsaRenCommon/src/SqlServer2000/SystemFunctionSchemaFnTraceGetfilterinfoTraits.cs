/*
 * Describes fn_trace_getfilterinfo as constants: its full, schema and object names, object ID,
 * type code TF, four false flags and 1-based ordinals for four result columns.
 */
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

namespace SelsaRen.Common.SqlServer2000
{
    public static class SystemFunctionSchemaFnTraceGetfilterinfoTraits
    {
        public const string FULL_NAME = "[system_function_schema].[fn_trace_getfilterinfo]";
        public const int ID = 1733581214;
        public const string SCHEMA = "system_function_schema";
        public const string NAME = "fn_trace_getfilterinfo";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// COLUMNID leads at 1, then the logical and comparison operators at 2 and 3, with VALUE
        /// last at 4, one higher than in fn_trace_getinfo.
        /// </summary>
        public const int COLUMNID_COLUMN_ID = 1;
        public const int LOGICAL_OPERATOR_COLUMN_ID = 2;
        public const int COMPARISON_OPERATOR_COLUMN_ID = 3;
        public const int VALUE_COLUMN_ID = 4;
    }
}
