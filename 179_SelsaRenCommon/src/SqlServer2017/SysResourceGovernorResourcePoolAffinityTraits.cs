/*
 * Holds compile-time constants for the sys.resource_governor_resource_pool_affinity view: name
 * parts, type code, four false kind flags and column ordinals 1 through 3.
 */
namespace SelsaRen.Common.SqlServer2017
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
		/// Ordinal 1 here and in SysResourceGovernorResourcePoolsTraits, but ordinal 9 in
		/// SysResourceGovernorWorkloadGroupsTraits.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 1;
		public const int PROCESSOR_GROUP_COLUMN_ID = 2;
		public const int SCHEDULER_MASK_COLUMN_ID = 3;
	}
}
