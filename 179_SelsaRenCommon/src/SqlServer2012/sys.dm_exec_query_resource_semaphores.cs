/*
 * Holds compile-time constants that describe sys.dm_exec_query_resource_semaphores: its
 * bracket-quoted full name, schema, name, object type code, four flags that are all false, and the
 * positions of its twelve columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysDmExecQueryResourceSemaphoresTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_query_resource_semaphores]";

		public const int ID = -189437573;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_query_resource_semaphores";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns

		/// <summary>
		/// Column positions start at 1 and run to 12 without gaps, so RESOURCE_SEMAPHORE_ID is the
		/// first column and POOL_ID the last.
		/// </summary>
		public const int RESOURCE_SEMAPHORE_ID_COLUMN_ID = 1;
		public const int TARGET_MEMORY_KB_COLUMN_ID = 2;
		public const int MAX_TARGET_MEMORY_KB_COLUMN_ID = 3;
		public const int TOTAL_MEMORY_KB_COLUMN_ID = 4;
		public const int AVAILABLE_MEMORY_KB_COLUMN_ID = 5;
		public const int GRANTED_MEMORY_KB_COLUMN_ID = 6;
		public const int USED_MEMORY_KB_COLUMN_ID = 7;
		public const int GRANTEE_COUNT_COLUMN_ID = 8;
		public const int WAITER_COUNT_COLUMN_ID = 9;
		public const int TIMEOUT_ERROR_COUNT_COLUMN_ID = 10;
		public const int FORCED_GRANT_COUNT_COLUMN_ID = 11;
		public const int POOL_ID_COLUMN_ID = 12;

		#endregion
	}
}
