using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_column_store_object_pool].
    /// </summary>
    public static class SysDmColumnStoreObjectPoolTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_column_store_object_pool]";
         /// <summary> View id. </summary>
        public const int ID = -170786604;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_column_store_object_pool";
         /// <summary> Type. </summary>
        public const string TYPE = "V";
         /// <summary> Is system view. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is plain table. This is false for a view.
        /// </summary>
        public const bool IS_TABLE = false;
         /// <summary> Is fake view. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is table function view. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column positions are 1-based and consecutive from 1 to 11. OBJECT_ID_COLUMN_ID is a
        /// position, here 2, and is not an object id. COLUMN_ID_COLUMN_ID is the position of the
        /// column named column_id.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int PARTITION_NUMBER_COLUMN_ID = 4;
        public const int COLUMN_ID_COLUMN_ID = 5;
        public const int ROW_GROUP_ID_COLUMN_ID = 6;
        public const int OBJECT_TYPE_COLUMN_ID = 7;
        public const int OBJECT_TYPE_DESC_COLUMN_ID = 8;
        public const int ACCESS_COUNT_COLUMN_ID = 9;
        public const int MEMORY_USED_IN_BYTES_COLUMN_ID = 10;
        public const int OBJECT_LOAD_TIME_COLUMN_ID = 11;
    }
}
