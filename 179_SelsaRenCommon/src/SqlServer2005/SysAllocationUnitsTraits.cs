/*
 * Holds constants for the sys.allocation_units view: bracketed full name, schema, name, negative
 * ID, view type code, four flags and positions 1 through 8 of its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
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

        public const int TYPE_COLUMN_ID = 2;

        public const int TYPE_DESC_COLUMN_ID = 3;

        public const int CONTAINER_ID_COLUMN_ID = 4;

        /// <summary>
        /// DATA_SPACE_ID is 5 here but 2 in SysDataSpacesTraits, so relating the two views needs
        /// each class's own constant.
        /// </summary>
        public const int DATA_SPACE_ID_COLUMN_ID = 5;

        public const int TOTAL_PAGES_COLUMN_ID = 6;

        public const int USED_PAGES_COLUMN_ID = 7;

        public const int DATA_PAGES_COLUMN_ID = 8;
    }
}
