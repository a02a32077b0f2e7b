/*
 * Gives constant metadata for [sys].[dm_db_database_page_allocations], whose type code is IF
 * rather than V, plus 30 column ordinals. In sys.objects type codes, IF marks an inline
 * table-valued function. IS_TABLE_FUNCTION stays false, and its summary ties that flag to
 * multi-statement table functions, which are a different kind.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Static and const-only, so it is never instantiated and its values are fixed when callers
    /// compile.
    /// </summary>
    public static class SysDmDbDatabasePageAllocationsTraits
    {
         /// <summary> Full TABLE FUNCTION Name. </summary>
        public const string FULL_NAME = "[sys].[dm_db_database_page_allocations]";
         /// <summary> Table function id. </summary>
        public const int ID = -466280530;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> Table function name. </summary>
        public const string NAME = @"dm_db_database_page_allocations";
         /// <summary> Type. </summary>
        public const string TYPE = "IF";
         /// <summary> Is system TABLE FUNCTION. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
         /// <summary> Is fake TABLE FUNCTION. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is Multy Select Table Function. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals run from 1 to 30 without gaps. DATABASE_ID through INDEX_ID at 1 to 3 follow
        /// the same order as in SysDmDbIndexOperationalStatsTraits.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int PARTITION_ID_COLUMN_ID = 4;
        public const int ROWSET_ID_COLUMN_ID = 5;
        public const int ALLOCATION_UNIT_ID_COLUMN_ID = 6;
        public const int ALLOCATION_UNIT_TYPE_COLUMN_ID = 7;
        public const int ALLOCATION_UNIT_TYPE_DESC_COLUMN_ID = 8;
        public const int DATA_CLONE_ID_COLUMN_ID = 9;
        public const int CLONE_STATE_COLUMN_ID = 10;
        public const int CLONE_STATE_DESC_COLUMN_ID = 11;
        /// <summary>
        /// Page addresses are stored as a file id directly followed by a page id: 12 and 13 for the
        /// extent, 14 and 15 for the IAM page, 16 and 17 for the allocated page, and later 25 to 28
        /// for the next and previous pages.
        /// </summary>
        public const int EXTENT_FILE_ID_COLUMN_ID = 12;
        public const int EXTENT_PAGE_ID_COLUMN_ID = 13;
        public const int ALLOCATED_PAGE_IAM_FILE_ID_COLUMN_ID = 14;
        public const int ALLOCATED_PAGE_IAM_PAGE_ID_COLUMN_ID = 15;
        public const int ALLOCATED_PAGE_FILE_ID_COLUMN_ID = 16;
        public const int ALLOCATED_PAGE_PAGE_ID_COLUMN_ID = 17;
        public const int IS_ALLOCATED_COLUMN_ID = 18;
        public const int IS_IAM_PAGE_COLUMN_ID = 19;
        public const int IS_MIXED_PAGE_ALLOCATION_COLUMN_ID = 20;
        public const int PAGE_FREE_SPACE_PERCENT_COLUMN_ID = 21;
        public const int PAGE_TYPE_COLUMN_ID = 22;
        public const int PAGE_TYPE_DESC_COLUMN_ID = 23;
        public const int PAGE_LEVEL_COLUMN_ID = 24;
        public const int NEXT_PAGE_FILE_ID_COLUMN_ID = 25;
        public const int NEXT_PAGE_PAGE_ID_COLUMN_ID = 26;
        public const int PREVIOUS_PAGE_FILE_ID_COLUMN_ID = 27;
        public const int PREVIOUS_PAGE_PAGE_ID_COLUMN_ID = 28;
        public const int IS_PAGE_COMPRESSED_COLUMN_ID = 29;
        public const int HAS_GHOST_RECORDS_COLUMN_ID = 30;
    }
}
