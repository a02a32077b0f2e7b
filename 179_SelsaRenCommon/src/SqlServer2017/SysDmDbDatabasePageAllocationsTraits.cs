/*
 * Names the page-allocation function in the sys schema and fixes the position of each of its 30
 * result columns, from 1 to 30 with no gaps, next to its full name, schema, bare name, type code
 * and four flags. Values are const, so they can be used in switch labels and attribute arguments,
 * and callers that reference them hold their own copy of each value.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbDatabasePageAllocationsTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]"; keep it in step with those two constants.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_database_page_allocations]";

        public const int ID = -466280530;

        public const string SCHEMA = "sys";
    
        public const string NAME = @"dm_db_database_page_allocations";
    
        /// <summary>
        /// A two-letter code here, where the view classes use "V"; compare it as a string rather
        /// than by its first character.
        /// </summary>
        public const string TYPE = @"IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        /// <summary>
        /// All four flags are false in this class.
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Columns 1 to 3 give the database, object and index, and columns 4 to 6 give the
        /// partition, rowset and allocation unit.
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
        /// Page locations come as a file id followed by a page id in adjacent positions: extent
        /// 12–13, IAM page 14–15, allocated page 16–17, next page 25–26, previous page 27–28.
        /// </summary>
        public const int EXTENT_FILE_ID_COLUMN_ID = 12;

        public const int EXTENT_PAGE_ID_COLUMN_ID = 13;

        public const int ALLOCATED_PAGE_IAM_FILE_ID_COLUMN_ID = 14;

        public const int ALLOCATED_PAGE_IAM_PAGE_ID_COLUMN_ID = 15;

        public const int ALLOCATED_PAGE_FILE_ID_COLUMN_ID = 16;

        public const int ALLOCATED_PAGE_PAGE_ID_COLUMN_ID = 17;

        /// <summary>
        /// Positions 18 to 20 hold the three IS_ columns, placed before the page free-space and
        /// page-type columns.
        /// </summary>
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

        /// <summary>
        /// 30 is the last position, and it equals the number of columns.
        /// </summary>
        public const int HAS_GHOST_RECORDS_COLUMN_ID = 30;

    } /* SysDmDbDatabasePageAllocationsTraits */

} /* SelsaRen.Common.SqlServer2017 */
