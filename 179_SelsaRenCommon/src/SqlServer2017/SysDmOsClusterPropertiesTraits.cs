/*
 * Constants for a six-column system view: its quoted and bare names, a fixed id, ordinals 1 to 6,
 * the V type code and four false flags, each const and copied into callers at compile time.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmOsClusterPropertiesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_cluster_properties]";
        public const int ID = -593859324;

        /// <summary>
        /// Ordinals follow declaration order, 1 through 6, with no gaps.
        /// </summary>
        public const int VERBOSELOGGING_COLUMN_ID = 1;
        public const int SQLDUMPERDUMPFLAGS_COLUMN_ID = 2;
        public const int SQLDUMPERDUMPPATH_COLUMN_ID = 3;
        public const int SQLDUMPERDUMPTIMEOUT_COLUMN_ID = 4;
        public const int FAILURECONDITIONLEVEL_COLUMN_ID = 5;
        public const int HEALTHCHECKTIMEOUT_COLUMN_ID = 6;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_cluster_properties";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
