/*
 * Gives the SQL Server 2014 view sys.resource_governor_resource_pool_affinity as constants for its
 * names, id, view type, flags and three column ordinals.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysResourceGovernorResourcePoolAffinityTraits
    {
        public const string FULL_NAME = "[sys].[resource_governor_resource_pool_affinity]";
        public const int ID = -266;
        public const string SCHEMA = "sys";
        public const string NAME = "resource_governor_resource_pool_affinity";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// POOL_ID is column 1 both here and in SysResourceGovernorResourcePoolsTraits, and it is
        /// followed by PROCESSOR_GROUP and SCHEDULER_MASK.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 1;
        public const int PROCESSOR_GROUP_COLUMN_ID = 2;
        public const int SCHEDULER_MASK_COLUMN_ID = 3;
    }
}

#pragma warning restore CS1591
