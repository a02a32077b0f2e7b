/*
 * Describes the [sys].[resource_governor_workload_groups] view with constants: its full and split
 * names, ID, type code "V", four flags that are all false, and nine column ordinals. Every member
 * is const, so code that reads one must be rebuilt to see a change.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[resource_governor_workload_groups] view. 
	/// </summary>
	public static class SysResourceGovernorWorkloadGroupsTraits {

		public const string FULL_NAME = "[sys].[resource_governor_workload_groups]";
		public const int ID = -254;

		public const string SCHEMA = "sys";
		public const string NAME = "resource_governor_workload_groups";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The ordinals run from 1 to 9 without gaps. POOL_ID is the last column at 9, and MAX_DOP
		/// is 7.
		/// </summary>
		public const int GROUP_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int IMPORTANCE_COLUMN_ID = 3;
		public const int REQUEST_MAX_MEMORY_GRANT_PERCENT_COLUMN_ID = 4;
		public const int REQUEST_MAX_CPU_TIME_SEC_COLUMN_ID = 5;
		public const int REQUEST_MEMORY_GRANT_TIMEOUT_SEC_COLUMN_ID = 6;
		public const int MAX_DOP_COLUMN_ID = 7;
		public const int GROUP_MAX_REQUESTS_COLUMN_ID = 8;
		public const int POOL_ID_COLUMN_ID = 9;
	}
}
