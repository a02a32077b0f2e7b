/*
 * Holds constants that name the file-space usage view in the sys schema and give each of its 11
 * columns a 1-based position, from 1 to 11 with no gaps, next to the view's full name, schema,
 * bare name, "V" type code and four flags, which are all false.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbFileSpaceUsageTraits
    {
        /// <summary>
        /// Must match "[" + SCHEMA + "].[" + NAME + "]".
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_file_space_usage]";

        public const int ID = -277581021;

        public const string SCHEMA = "sys";
    
        public const string NAME = @"dm_db_file_space_usage";
    
        public const string TYPE = @"V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The first three positions identify the database, file and filegroup of a row.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;

        public const int FILE_ID_COLUMN_ID = 2;

        public const int FILEGROUP_ID_COLUMN_ID = 3;

        /// <summary>
        /// Every column from 4 to 11 is a page count, so a caller that sums or reads counts can
        /// loop over positions 4 through 11.
        /// </summary>
        public const int TOTAL_PAGE_COUNT_COLUMN_ID = 4;

        public const int ALLOCATED_EXTENT_PAGE_COUNT_COLUMN_ID = 5;

        public const int UNALLOCATED_EXTENT_PAGE_COUNT_COLUMN_ID = 6;

        public const int VERSION_STORE_RESERVED_PAGE_COUNT_COLUMN_ID = 7;

        public const int USER_OBJECT_RESERVED_PAGE_COUNT_COLUMN_ID = 8;

        public const int INTERNAL_OBJECT_RESERVED_PAGE_COUNT_COLUMN_ID = 9;

        public const int MIXED_EXTENT_PAGE_COUNT_COLUMN_ID = 10;

        public const int MODIFIED_EXTENT_PAGE_COUNT_COLUMN_ID = 11;

    } /* SysDmDbFileSpaceUsageTraits */

} /* SelsaRen.Common.SqlServer2017 */
