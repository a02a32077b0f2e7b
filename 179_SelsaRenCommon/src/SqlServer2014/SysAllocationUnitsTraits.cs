/*
 * Gives the sys.allocation_units view a fixed name and numbers its eight columns from 1 in
 * declaration order.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysAllocationUnitsTraits
    {
        /// <summary>
        /// Built from SCHEMA and NAME, each bracket-quoted and joined by a dot: [sys] .
        /// [allocation_units].
        /// </summary>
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
        public const int TYPE_COLUMN_ID = 2;
        public const int TYPE_DESC_COLUMN_ID = 3;
        public const int CONTAINER_ID_COLUMN_ID = 4;
        public const int DATA_SPACE_ID_COLUMN_ID = 5;
        /// <summary>
        /// The three page-count columns take the last three numbers, 6, 7 and 8, so
        /// DATA_PAGES_COLUMN_ID also equals the column count.
        /// </summary>
        public const int TOTAL_PAGES_COLUMN_ID = 6;
        public const int USED_PAGES_COLUMN_ID = 7;
        public const int DATA_PAGES_COLUMN_ID = 8;
    }
}
