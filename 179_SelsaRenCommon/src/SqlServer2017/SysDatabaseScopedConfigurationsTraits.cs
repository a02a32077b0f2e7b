/*
 * Fixed description of [sys].[database_scoped_configurations]: its name parts, identifier -582,
 * view type code V, and four false flags.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDatabaseScopedConfigurationsTraits
    {
        public const string FULL_NAME = "[sys].[database_scoped_configurations]";
        public const int ID = -582;
        public const string SCHEMA = "sys";
        public const string NAME = "database_scoped_configurations";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Five 1-based ordinals follow CONFIGURATION_ID at 1 and NAME at 2. VALUE and
        /// VALUE_FOR_SECONDARY are adjacent at 3 and 4, and IS_VALUE_DEFAULT is last at 5.
        /// </summary>
        public const int CONFIGURATION_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int VALUE_COLUMN_ID = 3;
        public const int VALUE_FOR_SECONDARY_COLUMN_ID = 4;
        public const int IS_VALUE_DEFAULT_COLUMN_ID = 5;
    }
}
