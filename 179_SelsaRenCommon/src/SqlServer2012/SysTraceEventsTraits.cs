/*
 * Holds compile-time constants for the view [sys].[trace_events]: its quoted name parts, type
 * code, object id, kind flags, and the 1-based ordinals of its three columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTraceEventsTraits
    {
        public const string FULL_NAME = "[sys].[trace_events]";
        public const int ID = -486135952;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_events";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int TRACE_EVENT_ID_COLUMN_ID = 1;
        public const int CATEGORY_ID_COLUMN_ID = 2;
        /// <summary>
        /// NAME_COLUMN_ID is the ordinal of the third column, not the view's NAME constant above.
        /// </summary>
        public const int NAME_COLUMN_ID = 3;
    }
}
