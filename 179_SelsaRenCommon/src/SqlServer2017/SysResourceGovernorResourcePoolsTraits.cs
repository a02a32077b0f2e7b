/*
 * Holds compile-time constants for the sys.resource_governor_resource_pools view: name parts, type
 * code, four false kind flags and column ordinals 1 through 9.
 */
namespace SelsaRen.Common.SqlServer2017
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
		/// Limits come in min/max pairs, min first: CPU at 3 and 4, memory at 5 and 6, IOPS per
		/// volume at 8 and 9, with the CPU cap alone at 7.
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
