/*
 * Holds constants for the sys.configurations view: bracketed full name, schema, name, negative ID,
 * view type code, four flags and positions 1 through 9 of its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysConfigurationsTraits
    {
        public const string FULL_NAME = "[sys].[configurations]";

        public const int ID = -224;

        public const string SCHEMA = "sys";

        public const string NAME = "configurations";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// CONFIGURATION_ID comes first and NAME second, so NAME is 2 here though it is 1 in
        /// SysAllObjectsTraits.
        /// </summary>
        public const int CONFIGURATION_ID_COLUMN_ID = 1;

        public const int NAME_COLUMN_ID = 2;

        public const int VALUE_COLUMN_ID = 3;

        public const int MINIMUM_COLUMN_ID = 4;

        public const int MAXIMUM_COLUMN_ID = 5;

        public const int VALUE_IN_USE_COLUMN_ID = 6;

        public const int DESCRIPTION_COLUMN_ID = 7;

        public const int IS_DYNAMIC_COLUMN_ID = 8;

        public const int IS_ADVANCED_COLUMN_ID = 9;
    }
}
