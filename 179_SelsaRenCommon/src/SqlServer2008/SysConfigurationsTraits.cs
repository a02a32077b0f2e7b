/*
 * Names the sys.configurations view and its nine column positions, 1 to 9.
 */
namespace SelsaRen.Common.SqlServer2008
{
    // sys.system_views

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

        public const int CONFIGURATION_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// VALUE is 3 and VALUE_IN_USE is 6, with MINIMUM and MAXIMUM between them, so the two
        /// value columns are not adjacent.
        /// </summary>
        public const int VALUE_COLUMN_ID = 3;
        public const int MINIMUM_COLUMN_ID = 4;
        public const int MAXIMUM_COLUMN_ID = 5;
        public const int VALUE_IN_USE_COLUMN_ID = 6;
        public const int DESCRIPTION_COLUMN_ID = 7;
        /// <summary>
        /// The two flags, IS_DYNAMIC and IS_ADVANCED, finish the list at 8 and 9.
        /// </summary>
        public const int IS_DYNAMIC_COLUMN_ID = 8;
        public const int IS_ADVANCED_COLUMN_ID = 9;
    }
}
