/*
 * Holds compile-time constants for the view [sys].[trace_subclass_values]: its quoted full name,
 * schema, name, type code "V", object id, kind flags, and the 1-based ordinals of its four
 * columns, numbered 1 to 4 in order.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTraceSubclassValuesTraits
    {
        public const string FULL_NAME = "[sys].[trace_subclass_values]";
        public const int ID = -171377020;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_subclass_values";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int TRACE_EVENT_ID_COLUMN_ID = 1;
        public const int TRACE_COLUMN_ID_COLUMN_ID = 2;
        public const int SUBCLASS_NAME_COLUMN_ID = 3;
        public const int SUBCLASS_VALUE_COLUMN_ID = 4;
    }
}
