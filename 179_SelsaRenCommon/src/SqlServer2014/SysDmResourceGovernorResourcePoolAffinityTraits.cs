/*
 * Constants naming [sys].[dm_resource_governor_resource_pool_affinity], its view type code and
 * flags, and ids 1 to 3 for its three columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmResourceGovernorResourcePoolAffinityTraits
    {
        public const string FULL_NAME = "[sys].[dm_resource_governor_resource_pool_affinity]";
        public const int ID = -224699861;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_resource_governor_resource_pool_affinity";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int POOL_ID_COLUMN_ID = 1;
        /// <summary>
        /// PROCESSOR_GROUP is 2 here, 26 in the threads traits and 37 in the workers traits.
        /// </summary>
        public const int PROCESSOR_GROUP_COLUMN_ID = 2;
        public const int SCHEDULER_MASK_COLUMN_ID = 3;
    }
}
