/*
 * Records the naming, object id -488, type "V", false flags and eleven 1-based column ordinals of
 * [sys].[system_internals_allocation_units] as constants.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysSystemInternalsAllocationUnitsTraits
    {
        public const string FULL_NAME = "[sys].[system_internals_allocation_units]";

        public const int ID = -488;

        public const string SCHEMA = "sys";

        public const string NAME = "system_internals_allocation_units";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int ALLOCATION_UNIT_ID_COLUMN_ID = 1;

        /// <summary>
        /// TYPE_COLUMN_ID (2) points at a column of the view, while TYPE ("V") describes the view
        /// itself; the two constants share a prefix but not a meaning.
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;

        public const int TYPE_DESC_COLUMN_ID = 3;

        public const int CONTAINER_ID_COLUMN_ID = 4;

        public const int FILEGROUP_ID_COLUMN_ID = 5;

        public const int TOTAL_PAGES_COLUMN_ID = 6;

        public const int USED_PAGES_COLUMN_ID = 7;

        public const int DATA_PAGES_COLUMN_ID = 8;

        public const int FIRST_PAGE_COLUMN_ID = 9;

        public const int ROOT_PAGE_COLUMN_ID = 10;

        /// <summary>
        /// FIRST_IAM_PAGE is last at 11; since ordinals are 1-based and contiguous, 11 is the
        /// column count.
        /// </summary>
        public const int FIRST_IAM_PAGE_COLUMN_ID = 11;
    }
}
