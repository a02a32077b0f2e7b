/*
 * Names the sys.internal_partitions view and its eleven columns as constants, with column ordinals
 * counted from 1, plus the view's ID, type code and kind flags.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysInternalPartitionsTraits
    {
        public const string FULL_NAME = "[sys].[internal_partitions]";
        public const int ID = -570;
        public const string SCHEMA = "sys";
        public const string NAME = "internal_partitions";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Here the first column is partition_id and object_id is 2, while in SysIndexesTraits
        /// object_id is 1, so a column ordinal must be taken from the class for the view being
        /// read.
        /// </summary>
        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int PARTITION_NUMBER_COLUMN_ID = 4;
        public const int HOBT_ID_COLUMN_ID = 5;
        public const int INTERNAL_OBJECT_TYPE_COLUMN_ID = 6;
        public const int INTERNAL_OBJECT_TYPE_DESC_COLUMN_ID = 7;
        public const int ROW_GROUP_ID_COLUMN_ID = 8;
        public const int ROWS_COLUMN_ID = 9;
        public const int DATA_COMPRESSION_COLUMN_ID = 10;
        public const int DATA_COMPRESSION_DESC_COLUMN_ID = 11;
    }
}
