/*
 * Names the sys.dm_resource_governor_resource_pool_affinity view and numbers its three columns 1
 * to 3.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmResourceGovernorResourcePoolAffinityTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_resource_governor_resource_pool_affinity]";
        public const int ID = -224699861;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_resource_governor_resource_pool_affinity";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// POOL_ID is column 1 here and in the resource pools traits, but column 3 in the workload
        /// groups traits. Each view's numbers come from its own class.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 1;
        public const int PROCESSOR_GROUP_COLUMN_ID = 2;
        public const int SCHEDULER_MASK_COLUMN_ID = 3;
    }
}
