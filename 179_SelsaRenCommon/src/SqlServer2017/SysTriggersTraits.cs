/*
 * Supplies constants for the SQL Server catalog view sys.triggers: its bracket-quoted full name,
 * schema and view name, identifier -412, type code V, four flags all false, and 1-based ordinals
 * for its 13 columns in declaration order.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-triggers-transact-sql?view=sql-server-ver16
    /// 
    /// Each row in this view corresponds to an object that is a trigger.
    /// View correspond to the base object type of TA or TR.
    /// </summary>
    public static class SysTriggersTraits
    {
        public const string FULL_NAME = "[sys].[triggers]";
        public const int ID = -412;
        public const string SCHEMA = "sys";
        /// <summary>
        /// NAME ("triggers") and TYPE ("V") describe the view itself. NAME_COLUMN_ID and
        /// TYPE_COLUMN_ID, 1 and 6, are positions of columns within it.
        /// </summary>
        public const string NAME = "triggers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// OBJECT_ID is column 2 here but column 1 in SysTriggerEventsTraits, so a match between
        /// the two views uses different ordinals on each side.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int PARENT_CLASS_COLUMN_ID = 3;
        public const int PARENT_CLASS_DESC_COLUMN_ID = 4;
        public const int PARENT_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        public const int IS_DISABLED_COLUMN_ID = 11;
        public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 12;
        public const int IS_INSTEAD_OF_TRIGGER_COLUMN_ID = 13;
    }
}
