/*
 * Holds compile-time constants for sys.fn_trace_getfilterinfo: its name parts, id, "TF" type code,
 * four false flags and one-based ordinals 1 to 4 for the column id, logical operator, comparison
 * operator and value columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnTraceGetfilterinfoTraits
    {
        public const string FULL_NAME = "[sys].[fn_trace_getfilterinfo]";
        public const int ID = -99011299;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_trace_getfilterinfo";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int COLUMNID_COLUMN_ID = 1;
        public const int LOGICAL_OPERATOR_COLUMN_ID = 2;
        public const int COMPARISON_OPERATOR_COLUMN_ID = 3;
        public const int VALUE_COLUMN_ID = 4;
    }
}
