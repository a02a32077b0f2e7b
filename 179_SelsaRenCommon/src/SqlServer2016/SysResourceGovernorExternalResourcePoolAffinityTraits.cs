/*
 * Supplies constants for [sys].[resource_governor_external_resource_pool_affinity]: its full,
 * schema and short names, an ID, the type code "V", four false flags, and three 1-based column
 * positions.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysResourceGovernorExternalResourcePoolAffinityTraits
    {
        public const string FULL_NAME = "[sys].[resource_governor_external_resource_pool_affinity]";
        public const int ID = -269;
        public const string SCHEMA = "sys";
        public const string NAME = "resource_governor_external_resource_pool_affinity";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// EXTERNAL_POOL_ID is at 1 here and also at 1 in
        /// SysResourceGovernorExternalResourcePoolsTraits.
        /// </summary>
        public const int EXTERNAL_POOL_ID_COLUMN_ID = 1;
        public const int PROCESSOR_GROUP_COLUMN_ID = 2;
        public const int CPU_MASK_COLUMN_ID = 3;
    }
}
