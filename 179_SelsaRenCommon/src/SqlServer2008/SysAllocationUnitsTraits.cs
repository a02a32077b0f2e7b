/*
 * Names the sys.allocation_units view and its eight column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    // sys.system_views

    public static class SysAllocationUnitsTraits
    {
        public const string FULL_NAME = "[sys].[allocation_units]";
        public const int ID = -400;
        public const string SCHEMA = "sys";
        public const string NAME = "allocation_units";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int ALLOCATION_UNIT_ID_COLUMN_ID = 1;
        /// <summary>
        /// TYPE and TYPE_DESC are 2 and 3 here but 6 and 7 in SysAllObjectsTraits, so the same
        /// constant name carries a different number in each class.
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;
        public const int TYPE_DESC_COLUMN_ID = 3;
        public const int CONTAINER_ID_COLUMN_ID = 4;
        public const int DATA_SPACE_ID_COLUMN_ID = 5;
        /// <summary>
        /// The three page counts, TOTAL_PAGES, USED_PAGES and DATA_PAGES, take the last positions,
        /// 6 to 8.
        /// </summary>
        public const int TOTAL_PAGES_COLUMN_ID = 6;
        public const int USED_PAGES_COLUMN_ID = 7;
        public const int DATA_PAGES_COLUMN_ID = 8;
    }
}
