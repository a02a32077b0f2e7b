/*
 * Records constants for the [sys].[resource_governor_resource_pool_affinity] view: its names, ID,
 * type code "V", four false flags, and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[resource_governor_resource_pool_affinity] view. 
	/// </summary>
	public static class SysResourceGovernorResourcePoolAffinityTraits {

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
		/// The three ordinals are contiguous from 1, and SCHEDULER_MASK is the last column at 3.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 1;
		public const int PROCESSOR_GROUP_COLUMN_ID = 2;
		public const int SCHEDULER_MASK_COLUMN_ID = 3;
	}
}
