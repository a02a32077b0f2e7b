/*
 * Holds compile-time constants for the view [sys].[trigger_event_types]: its quoted full name,
 * schema, name, type code, object id, kind flags, and the 1-based ordinals of its three columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTriggerEventTypesTraits
    {
        public const string FULL_NAME = "[sys].[trigger_event_types]";
        public const int ID = -895863199;
        public const string SCHEMA = "sys";
        public const string NAME = "trigger_event_types";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int TYPE_COLUMN_ID = 1;
        public const int TYPE_NAME_COLUMN_ID = 2;
        public const int PARENT_TYPE_COLUMN_ID = 3;
    }
}
