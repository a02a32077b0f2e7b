/*
 * Holds compile-time constants for the view [sys].[trace_event_bindings]: its bracket-quoted full
 * name, schema, name, type code, object id, four kind flags, and the 1-based ordinals of its two
 * columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTraceEventBindingsTraits
    {
        public const string FULL_NAME = "[sys].[trace_event_bindings]";
        public const int ID = -495107132;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_event_bindings";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int TRACE_EVENT_ID_COLUMN_ID = 1;
        public const int TRACE_COLUMN_ID_COLUMN_ID = 2;
    }
}
