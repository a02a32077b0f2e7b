using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_db_file_space_usage].
    /// </summary>
    public static class SysDmDbFileSpaceUsageTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_db_file_space_usage]";
         /// <summary> View id. </summary>
        public const int ID = -277581021;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_db_file_space_usage";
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
        /// Column positions are 1-based and consecutive from 1 to 10. The page-count columns fill
        /// positions 4 to 10.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int FILEGROUP_ID_COLUMN_ID = 3;
        public const int TOTAL_PAGE_COUNT_COLUMN_ID = 4;
        public const int ALLOCATED_EXTENT_PAGE_COUNT_COLUMN_ID = 5;
        public const int UNALLOCATED_EXTENT_PAGE_COUNT_COLUMN_ID = 6;
        public const int VERSION_STORE_RESERVED_PAGE_COUNT_COLUMN_ID = 7;
        public const int USER_OBJECT_RESERVED_PAGE_COUNT_COLUMN_ID = 8;
        public const int INTERNAL_OBJECT_RESERVED_PAGE_COUNT_COLUMN_ID = 9;
        public const int MIXED_EXTENT_PAGE_COUNT_COLUMN_ID = 10;
    }
}
