/*
 * Holds constants for the SQL Server 2014 view sys.resource_governor_resource_pools: its names,
 * id, view type code, four false flags and the ordinals of its nine columns.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysResourceGovernorResourcePoolsTraits
    {
        public const string FULL_NAME = "[sys].[resource_governor_resource_pools]";
        public const int ID = -255;
        public const string SCHEMA = "sys";
        public const string NAME = "resource_governor_resource_pools";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int POOL_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// CPU and memory limits come in min/max pairs at 3-4 and 5-6. CAP_CPU_PERCENT at 7 then
        /// breaks the pattern before the IOPS pair at 8-9.
        /// </summary>
        public const int MIN_CPU_PERCENT_COLUMN_ID = 3;
        public const int MAX_CPU_PERCENT_COLUMN_ID = 4;
        public const int MIN_MEMORY_PERCENT_COLUMN_ID = 5;
        public const int MAX_MEMORY_PERCENT_COLUMN_ID = 6;
        public const int CAP_CPU_PERCENT_COLUMN_ID = 7;
        public const int MIN_IOPS_PER_VOLUME_COLUMN_ID = 8;
        public const int MAX_IOPS_PER_VOLUME_COLUMN_ID = 9;
    }
}

#pragma warning restore CS1591
