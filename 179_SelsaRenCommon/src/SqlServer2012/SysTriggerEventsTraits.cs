/*
 * Holds compile-time constants for the view [sys].[trigger_events]: its quoted full name, schema,
 * name, type code, object id, kind flags, and the 1-based ordinals of its eight columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTriggerEventsTraits
    {
        public const string FULL_NAME = "[sys].[trigger_events]";
        public const int ID = -415;
        public const string SCHEMA = "sys";
        public const string NAME = "trigger_events";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// TYPE_COLUMN_ID is a column ordinal and has nothing to do with the TYPE constant "V"
        /// above, which is the view's own type code.
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;
        public const int TYPE_DESC_COLUMN_ID = 3;
        public const int IS_FIRST_COLUMN_ID = 4;
        public const int IS_LAST_COLUMN_ID = 5;
        public const int EVENT_GROUP_TYPE_COLUMN_ID = 6;
        public const int EVENT_GROUP_TYPE_DESC_COLUMN_ID = 7;
        public const int IS_TRIGGER_EVENT_COLUMN_ID = 8;
    }
}
