/*
 * Describes the sys.resource_governor_workload_groups view with its bracketed full name, split
 * schema and name, negative ID and view type code. Its ten one-based column positions run from 1
 * to 10 without gaps.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysResourceGovernorWorkloadGroupsTraits
	{
		public const string FULL_NAME = "[sys].[resource_governor_workload_groups]";
		public const int ID = -254;
		public const string SCHEMA = "sys";
		public const string NAME = "resource_governor_workload_groups";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int GROUP_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int IMPORTANCE_COLUMN_ID = 3;
		public const int REQUEST_MAX_MEMORY_GRANT_PERCENT_COLUMN_ID = 4;
		public const int REQUEST_MAX_CPU_TIME_SEC_COLUMN_ID = 5;
		public const int REQUEST_MEMORY_GRANT_TIMEOUT_SEC_COLUMN_ID = 6;
		public const int MAX_DOP_COLUMN_ID = 7;
		public const int GROUP_MAX_REQUESTS_COLUMN_ID = 8;
		/// <summary>
		/// The pool reference is column 9 here but column 1 in the resource pool and pool affinity
		/// traits, so a join must use each side's own constant.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 9;
		public const int EXTERNAL_POOL_ID_COLUMN_ID = 10;
	}

}
