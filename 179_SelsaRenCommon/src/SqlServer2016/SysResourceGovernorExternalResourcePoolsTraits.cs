/*
 * Gives constants for [sys].[resource_governor_external_resource_pools]: bracketed and split
 * names, a negative ID, the type code "V", four category flags that are all false, and six column
 * positions.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysResourceGovernorExternalResourcePoolsTraits
    {
        public const string FULL_NAME = "[sys].[resource_governor_external_resource_pools]";
        public const int ID = -268;
        public const string SCHEMA = "sys";
        public const string NAME = "resource_governor_external_resource_pools";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int EXTERNAL_POOL_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int MAX_CPU_PERCENT_COLUMN_ID = 3;
        public const int MAX_MEMORY_PERCENT_COLUMN_ID = 4;
        public const int MAX_PROCESSES_COLUMN_ID = 5;
        /// <summary>
        /// VERSION_COLUMN_ID is the sixth and last position, so six columns are described for this
        /// view.
        /// </summary>
        public const int VERSION_COLUMN_ID = 6;
    }
}
