/*
 * Holds const metadata, one member per line, for [sys].[dm_db_database_page_allocations], with
 * TYPE "IF", and 1-based ids for its 30 columns in listed order with no gaps. Page locations are
 * always given as a file id followed by a page id on the next id. Each code column is followed by
 * its description column, so code and description ids also come in pairs.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmDbDatabasePageAllocationsTraits
{
    public const string FULL_NAME = "[sys].[dm_db_database_page_allocations]";
    public const int ID = -466280530;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_db_database_page_allocations";
    public const string TYPE = "IF";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// The identifying columns, database, object, index, partition, rowset and allocation unit,
    /// take ids 1 to 6.
    /// </summary>
    public const int DATABASE_ID_COLUMN_ID = 1;
    public const int OBJECT_ID_COLUMN_ID = 2;
    public const int INDEX_ID_COLUMN_ID = 3;
    public const int PARTITION_ID_COLUMN_ID = 4;
    public const int ROWSET_ID_COLUMN_ID = 5;
    public const int ALLOCATION_UNIT_ID_COLUMN_ID = 6;
    /// <summary>
    /// Allocation unit type and its description are 7/8, clone state is 10/11, and page type is
    /// 22/23, always a code followed by its description.
    /// </summary>
    public const int ALLOCATION_UNIT_TYPE_COLUMN_ID = 7;
    public const int ALLOCATION_UNIT_TYPE_DESC_COLUMN_ID = 8;
    public const int DATA_CLONE_ID_COLUMN_ID = 9;
    public const int CLONE_STATE_COLUMN_ID = 10;
    public const int CLONE_STATE_DESC_COLUMN_ID = 11;
    /// <summary>
    /// Each page location is a file id and then a page id: the extent is 12/13, the IAM page 14/15
    /// and the allocated page 16/17.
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
    /// <summary>
    /// The next page takes 25/26 and the previous page 27/28, in the same file-then-page order.
    /// </summary>
    public const int NEXT_PAGE_FILE_ID_COLUMN_ID = 25;
    public const int NEXT_PAGE_PAGE_ID_COLUMN_ID = 26;
    public const int PREVIOUS_PAGE_FILE_ID_COLUMN_ID = 27;
    public const int PREVIOUS_PAGE_PAGE_ID_COLUMN_ID = 28;
    public const int IS_PAGE_COMPRESSED_COLUMN_ID = 29;
    /// <summary>
    /// HAS_GHOST_RECORDS takes the last id, 30, which equals the column count.
    /// </summary>
    public const int HAS_GHOST_RECORDS_COLUMN_ID = 30;
}
