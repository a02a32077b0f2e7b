/*
 * Holds compile-time constants for sys.fn_trace_getinfo: its name parts, id, "TF" type code, four
 * false flags and ordinals 1 to 3 for its trace id, property and value columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnTraceGetinfoTraits
    {
        public const string FULL_NAME = "[sys].[fn_trace_getinfo]";
        public const int ID = -905021835;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_trace_getinfo";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int TRACEID_COLUMN_ID = 1;
        public const int PROPERTY_COLUMN_ID = 2;
        public const int VALUE_COLUMN_ID = 3;
    }
}
