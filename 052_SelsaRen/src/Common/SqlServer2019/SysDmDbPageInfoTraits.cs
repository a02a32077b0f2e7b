/*
 * Const metadata for [sys].[dm_db_page_info], an "IF" (inline table-valued function) object, with
 * ids for its 53 result columns, the most of any class in this group. The constants carry no
 * behaviour; they let callers pick a column by a named number instead of a bare literal.
 */
namespace SelsaRen.Common.SqlServer2019
{
    public static class SysDmDbPageInfoTraits
    {
        public const string FULL_NAME = @"[sys].[dm_db_page_info]";
        public const int ID = -161591317;
        public const string SCHEMA = @"sys";
        public const string NAME = @"dm_db_page_info";
        public const string TYPE = @"IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int PAGE_ID_COLUMN_ID = 3;
        public const int PAGE_HEADER_VERSION_COLUMN_ID = 4;
        /// <summary>
        /// Each coded value is followed by its description in the next id, such as PAGE_TYPE at 5
        /// and PAGE_TYPE_DESC at 6. The same pairing repeats for the two flag-bit columns at 7 to
        /// 10.
        /// </summary>
        public const int PAGE_TYPE_COLUMN_ID = 5;
        public const int PAGE_TYPE_DESC_COLUMN_ID = 6;
        public const int PAGE_TYPE_FLAG_BITS_COLUMN_ID = 7;
        public const int PAGE_TYPE_FLAG_BITS_DESC_COLUMN_ID = 8;
        public const int PAGE_FLAG_BITS_COLUMN_ID = 9;
        public const int PAGE_FLAG_BITS_DESC_COLUMN_ID = 10;
        public const int PAGE_LSN_COLUMN_ID = 11;
        public const int PAGE_LEVEL_COLUMN_ID = 12;
        public const int OBJECT_ID_COLUMN_ID = 13;
        public const int INDEX_ID_COLUMN_ID = 14;
        public const int PARTITION_ID_COLUMN_ID = 15;
        public const int ALLOC_UNIT_ID_COLUMN_ID = 16;
        public const int IS_ENCRYPTED_COLUMN_ID = 17;
        public const int HAS_CHECKSUM_COLUMN_ID = 18;
        public const int CHECKSUM_COLUMN_ID = 19;
        public const int IS_IAM_PAGE_COLUMN_ID = 20;
        public const int IS_MIXED_EXTENT_COLUMN_ID = 21;
        public const int HAS_GHOST_RECORDS_COLUMN_ID = 22;
        public const int HAS_VERSION_RECORDS_COLUMN_ID = 23;
        public const int HAS_PERSISTED_VERSION_RECORDS_COLUMN_ID = 24;
        /// <summary>
        /// PFS takes five ids, 25 to 29. GAM, SGAM, DIFF and ML then take three ids each (a page
        /// id, a status and a status description), filling 30 to 41.
        /// </summary>
        public const int PFS_PAGE_ID_COLUMN_ID = 25;
        public const int PFS_IS_ALLOCATED_COLUMN_ID = 26;
        public const int PFS_ALLOC_PERCENT_COLUMN_ID = 27;
        public const int PFS_STATUS_COLUMN_ID = 28;
        public const int PFS_STATUS_DESC_COLUMN_ID = 29;
        public const int GAM_PAGE_ID_COLUMN_ID = 30;
        public const int GAM_STATUS_COLUMN_ID = 31;
        public const int GAM_STATUS_DESC_COLUMN_ID = 32;
        public const int SGAM_PAGE_ID_COLUMN_ID = 33;
        public const int SGAM_STATUS_COLUMN_ID = 34;
        public const int SGAM_STATUS_DESC_COLUMN_ID = 35;
        public const int DIFF_MAP_PAGE_ID_COLUMN_ID = 36;
        public const int DIFF_STATUS_COLUMN_ID = 37;
        public const int DIFF_STATUS_DESC_COLUMN_ID = 38;
        public const int ML_MAP_PAGE_ID_COLUMN_ID = 39;
        public const int ML_STATUS_COLUMN_ID = 40;
        public const int ML_STATUS_DESC_COLUMN_ID = 41;
        /// <summary>
        /// The previous and next page links take two ids each, a file id then a page id, at 42 to
        /// 45.
        /// </summary>
        public const int PREV_PAGE_FILE_ID_COLUMN_ID = 42;
        public const int PREV_PAGE_PAGE_ID_COLUMN_ID = 43;
        public const int NEXT_PAGE_FILE_ID_COLUMN_ID = 44;
        public const int NEXT_PAGE_PAGE_ID_COLUMN_ID = 45;
        public const int FIXED_LENGTH_COLUMN_ID = 46;
        public const int SLOT_COUNT_COLUMN_ID = 47;
        public const int GHOST_REC_COUNT_COLUMN_ID = 48;
        public const int FREE_BYTES_COLUMN_ID = 49;
        public const int FREE_BYTES_OFFSET_COLUMN_ID = 50;
        public const int RESERVED_BYTES_COLUMN_ID = 51;
        public const int RESERVED_BYTES_BY_XDES_ID_COLUMN_ID = 52;
        /// <summary>
        /// XDES_ID is the highest id at 53, and the ids below it run from 1 without gaps.
        /// </summary>
        public const int XDES_ID_COLUMN_ID = 53;
    }
}
