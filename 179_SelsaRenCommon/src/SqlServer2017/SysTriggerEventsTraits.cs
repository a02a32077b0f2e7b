/*
 * Supplies constants for the SQL Server catalog view sys.trigger_events: its quoted full name,
 * schema and view name, identifier -415, type code V, four flags all false, and ordinals 1 to 8
 * for its eight columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-trigger-events-transact-sql?view=sql-server-ver16
    /// 
    /// Returns a row for each event for which a trigger fires.
    /// </summary>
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
        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// TYPE_COLUMN_ID is 2 here. The same-named constant in SysTriggersTraits is 6, because the
        /// two column sets are laid out differently.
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
