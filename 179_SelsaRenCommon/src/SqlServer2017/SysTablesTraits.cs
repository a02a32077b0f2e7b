/*
 * Supplies constants for the SQL Server catalog view sys.tables: the bracket-quoted name matching
 * SCHEMA and NAME, identifier -386, type code V, four flags that are all false, and 1-based
 * ordinals for its 41 columns in declaration order. As const fields, these values are inlined into
 * consuming assemblies at compile time, so renumbering a column here needs those assemblies
 * rebuilt before they see it.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-tables-transact-sql?view=sql-server-ver16
    /// 
    /// Each row in sys.tables corresponds to a user table in SQL Server.
    /// View correspond to the base object type of U.
    /// </summary>
    public static class SysTablesTraits
    {
        public const string FULL_NAME = "[sys].[tables]";
        public const int ID = -386;
        public const string SCHEMA = "sys";
        /// <summary>
        /// NAME is the view's own name, "tables". The column called name is found through
        /// NAME_COLUMN_ID, ordinal 1.
        /// </summary>
        public const string NAME = "tables";
        /// <summary>
        /// TYPE holds the code V for the view itself, while TYPE_COLUMN_ID is the position 6 of the
        /// view's sixth column; the two are not interchangeable.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int SCHEMA_ID_COLUMN_ID = 4;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        public const int IS_PUBLISHED_COLUMN_ID = 11;
        /// <summary>
        /// Ordinals 1 to 12 match SysViewsTraits name for name, so code shared between the two
        /// views can use either class for these twelve.
        /// </summary>
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        public const int LOB_DATA_SPACE_ID_COLUMN_ID = 13;
        public const int FILESTREAM_DATA_SPACE_ID_COLUMN_ID = 14;
        public const int MAX_COLUMN_ID_USED_COLUMN_ID = 15;
        public const int LOCK_ON_BULK_LOAD_COLUMN_ID = 16;
        public const int USES_ANSI_NULLS_COLUMN_ID = 17;
        /// <summary>
        /// After this point the two classes diverge: IS_REPLICATED is 18 here but 13 in
        /// SysViewsTraits, and IS_TRACKED_BY_CDC is 25 here but 19 there.
        /// </summary>
        public const int IS_REPLICATED_COLUMN_ID = 18;
        public const int HAS_REPLICATION_FILTER_COLUMN_ID = 19;
        public const int IS_MERGE_PUBLISHED_COLUMN_ID = 20;
        public const int IS_SYNC_TRAN_SUBSCRIBED_COLUMN_ID = 21;
        public const int HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 22;
        public const int TEXT_IN_ROW_LIMIT_COLUMN_ID = 23;
        public const int LARGE_VALUE_TYPES_OUT_OF_ROW_COLUMN_ID = 24;
        public const int IS_TRACKED_BY_CDC_COLUMN_ID = 25;
        public const int LOCK_ESCALATION_COLUMN_ID = 26;
        public const int LOCK_ESCALATION_DESC_COLUMN_ID = 27;
        public const int IS_FILETABLE_COLUMN_ID = 28;
        public const int IS_MEMORY_OPTIMIZED_COLUMN_ID = 29;
        public const int DURABILITY_COLUMN_ID = 30;
        public const int DURABILITY_DESC_COLUMN_ID = 31;
        public const int TEMPORAL_TYPE_COLUMN_ID = 32;
        public const int TEMPORAL_TYPE_DESC_COLUMN_ID = 33;
        public const int HISTORY_TABLE_ID_COLUMN_ID = 34;
        public const int IS_REMOTE_DATA_ARCHIVE_ENABLED_COLUMN_ID = 35;
        public const int IS_EXTERNAL_COLUMN_ID = 36;
        public const int HISTORY_RETENTION_PERIOD_COLUMN_ID = 37;
        public const int HISTORY_RETENTION_PERIOD_UNIT_COLUMN_ID = 38;
        public const int HISTORY_RETENTION_PERIOD_UNIT_DESC_COLUMN_ID = 39;
        /// <summary>
        /// IS_NODE and IS_EDGE end the list at 40 and 41, so 41 is the highest ordinal this class
        /// offers.
        /// </summary>
        public const int IS_NODE_COLUMN_ID = 40;
        public const int IS_EDGE_COLUMN_ID = 41;
    }
}
