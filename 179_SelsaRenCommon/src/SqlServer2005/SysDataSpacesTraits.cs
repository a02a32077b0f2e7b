/*
 * Holds constants for the sys.data_spaces view: bracketed full name, schema, name, negative ID,
 * view type code, four flags and positions 1 through 5 of its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysDataSpacesTraits
    {
        public const string FULL_NAME = "[sys].[data_spaces]";

        public const int ID = -436;

        public const string SCHEMA = "sys";

        public const string NAME = "data_spaces";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;

        /// <summary>
        /// DATA_SPACE_ID is 2 here but 5 in SysDatabaseFilesTraits and SysAllocationUnitsTraits.
        /// </summary>
        public const int DATA_SPACE_ID_COLUMN_ID = 2;

        public const int TYPE_COLUMN_ID = 3;

        public const int TYPE_DESC_COLUMN_ID = 4;

        public const int IS_DEFAULT_COLUMN_ID = 5;
    }
}
