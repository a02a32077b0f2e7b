/*
 * Holds compile-time constants for the sys.resource_governor_workload_groups view: names, an
 * object id, the type code "V", four false flags and ids for nine columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.resource_governor_workload_groups
	/// This metadata describes the sys.resource_governor_workload_groups TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysResourceGovernorWorkloadGroupsTraits
	{
		/// <summary>
		/// FULL_NAME repeats SCHEMA and NAME in bracketed form; update all three together.
		/// </summary>
		public const string FULL_NAME = "[sys].[resource_governor_workload_groups]";
		public const int ID = -253;

		public const string SCHEMA = "sys";
		public const string NAME = "resource_governor_workload_groups";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids run 1 to 9 with no gaps. POOL_ID is 9 here but 1 in
		/// SysResourceGovernorResourcePoolsTraits, so always take the id from the class for the
		/// view being read.
		/// </summary>
		public const int GROUP_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int IMPORTANCE_COLUMN_ID = 3;
		public const int REQUEST_MAX_MEMORY_GRANT_PERCENT_COLUMN_ID = 4;
		public const int REQUEST_MAX_CPU_TIME_SEC_COLUMN_ID = 5;
		public const int REQUEST_MEMORY_GRANT_TIMEOUT_SEC_COLUMN_ID = 6;
		/// <summary>
		/// MAX_DOP_COLUMN_ID 7 is zero-based ordinal 6.
		/// </summary>
		public const int MAX_DOP_COLUMN_ID = 7;
		public const int GROUP_MAX_REQUESTS_COLUMN_ID = 8;
		public const int POOL_ID_COLUMN_ID = 9;
	}
}
