/*
 * Gives the sys.column_store_row_groups view a fixed name and numbers its ten columns from 1.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysColumnStoreRowGroupsTraits
    {
        public const string FULL_NAME = "[sys].[column_store_row_groups]";
        public const int ID = -551;
        public const string SCHEMA = "sys";
        public const string NAME = "column_store_row_groups";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// This view starts with OBJECT_ID, while the segment and dictionary classes start with
        /// PARTITION_ID, so their column numbers do not line up.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int INDEX_ID_COLUMN_ID = 2;
        public const int PARTITION_NUMBER_COLUMN_ID = 3;
        public const int ROW_GROUP_ID_COLUMN_ID = 4;
        public const int DELTA_STORE_HOBT_ID_COLUMN_ID = 5;
        public const int STATE_COLUMN_ID = 6;
        /// <summary>
        /// STATE_DESCRIPTION comes right after STATE at 7, and is spelled out in full, unlike
        /// STATE_DESC in the listener address class.
        /// </summary>
        public const int STATE_DESCRIPTION_COLUMN_ID = 7;
        public const int TOTAL_ROWS_COLUMN_ID = 8;
        public const int DELETED_ROWS_COLUMN_ID = 9;
        public const int SIZE_IN_BYTES_COLUMN_ID = 10;
    }
}
