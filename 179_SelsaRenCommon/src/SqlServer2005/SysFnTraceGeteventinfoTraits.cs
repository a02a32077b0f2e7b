/*
 * Holds compile-time constants for sys.fn_trace_geteventinfo: its name parts, id, "TF" type code,
 * four false flags and ordinals 1 and 2 for its event id and column id result columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnTraceGeteventinfoTraits
    {
        public const string FULL_NAME = "[sys].[fn_trace_geteventinfo]";
        public const int ID = -81646787;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_trace_geteventinfo";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int EVENTID_COLUMN_ID = 1;
        public const int COLUMNID_COLUMN_ID = 2;
    }
}
