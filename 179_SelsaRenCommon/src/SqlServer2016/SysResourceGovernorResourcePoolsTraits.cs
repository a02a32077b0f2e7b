/*
 * Holds the fixed identity of the sys.resource_governor_resource_pools view and the one-based
 * positions of its nine columns. Because these are const, each value is copied into callers when
 * they build, so a changed value reaches them only after they are rebuilt.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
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

		// Columns
		public const int POOL_ID_COLUMN_ID = 1;
		/// <summary>
		/// Name is position 2 here, after the pool ID, unlike views such as sys.routes where name
		/// comes first.
		/// </summary>
		public const int NAME_COLUMN_ID = 2;
		public const int MIN_CPU_PERCENT_COLUMN_ID = 3;
		public const int MAX_CPU_PERCENT_COLUMN_ID = 4;
		public const int MIN_MEMORY_PERCENT_COLUMN_ID = 5;
		public const int MAX_MEMORY_PERCENT_COLUMN_ID = 6;
		public const int CAP_CPU_PERCENT_COLUMN_ID = 7;
		public const int MIN_IOPS_PER_VOLUME_COLUMN_ID = 8;
		public const int MAX_IOPS_PER_VOLUME_COLUMN_ID = 9;
	}

}
