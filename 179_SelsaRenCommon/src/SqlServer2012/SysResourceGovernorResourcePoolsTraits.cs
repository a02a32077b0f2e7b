/*
 * Keeps constants for the [sys].[resource_governor_resource_pools] view: its bracketed and split
 * names, ID, type code "V", four flags that are all false, and seven column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[resource_governor_resource_pools] view. 
	/// </summary>
	public static class SysResourceGovernorResourcePoolsTraits {

		public const string FULL_NAME = "[sys].[resource_governor_resource_pools]";
		public const int ID = -255;

		public const string SCHEMA = "sys";
		public const string NAME = "resource_governor_resource_pools";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The ordinals run 1 to 7 with no gaps. For example, MAX_MEMORY_PERCENT is 6 and
		/// CAP_CPU_PERCENT is the last column.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int MIN_CPU_PERCENT_COLUMN_ID = 3;
		public const int MAX_CPU_PERCENT_COLUMN_ID = 4;
		public const int MIN_MEMORY_PERCENT_COLUMN_ID = 5;
		public const int MAX_MEMORY_PERCENT_COLUMN_ID = 6;
		public const int CAP_CPU_PERCENT_COLUMN_ID = 7;
	}
}
