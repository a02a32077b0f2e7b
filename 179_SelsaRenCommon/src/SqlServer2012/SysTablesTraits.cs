/*
 * Gives the view sys.tables a fixed identity as constants. They cover its bracketed name made from
 * SCHEMA and NAME, its object id, type code "V" and four IS_ flags that are all false.
 * Twenty-eight column ids follow, numbered 1 to 28 with no gaps.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTablesTraits
    {
        public const string FULL_NAME = "[sys].[tables]";
        /// <summary>
        /// TYPE "V" and the false IS_TABLE flag classify sys.tables itself as a view, even though
        /// its name reads like a table.
        /// </summary>
        public const int ID = -386;
        public const string SCHEMA = "sys";
        public const string NAME = "tables";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Columns 1 to 12 match SysSystemObjectsTraits in both name and number. Columns 13 to 28
        /// belong to this view alone, ending with IS_FILETABLE at 28.
        /// </summary>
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
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        public const int LOB_DATA_SPACE_ID_COLUMN_ID = 13;
        public const int FILESTREAM_DATA_SPACE_ID_COLUMN_ID = 14;
        public const int MAX_COLUMN_ID_USED_COLUMN_ID = 15;
        public const int LOCK_ON_BULK_LOAD_COLUMN_ID = 16;
        public const int USES_ANSI_NULLS_COLUMN_ID = 17;
        public const int IS_REPLICATED_COLUMN_ID = 18;
        public const int HAS_REPLICATION_FILTER_COLUMN_ID = 19;
        public const int IS_MERGE_PUBLISHED_COLUMN_ID = 20;
        public const int IS_SYNC_TRAN_SUBSCRIBED_COLUMN_ID = 21;
        public const int HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 22;
        public const int TEXT_IN_ROW_LIMIT_COLUMN_ID = 23;
        public const int LARGE_VALUE_TYPES_OUT_OF_ROW_COLUMN_ID = 24;
        public const int IS_TRACKED_BY_CDC_COLUMN_ID = 25;
        /// <summary>
        /// LOCK_ESCALATION at 26 is followed by LOCK_ESCALATION_DESC at 27, the same
        /// value-then-description pairing as TYPE 6 and TYPE_DESC 7.
        /// </summary>
        public const int LOCK_ESCALATION_COLUMN_ID = 26;
        public const int LOCK_ESCALATION_DESC_COLUMN_ID = 27;
        public const int IS_FILETABLE_COLUMN_ID = 28;
    }
}
