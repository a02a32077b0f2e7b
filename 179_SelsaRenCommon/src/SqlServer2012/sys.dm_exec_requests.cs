/*
 * Gives constant metadata for sys.dm_exec_requests: the quoted full name, schema, name, type code
 * "V", four false flags and one-based positions for 53 columns. The values are consts, so code in
 * other assemblies has the numbers compiled in and must be rebuilt to pick up a change.
 */
namespace SelsaRen.Common.SqlServer2012
{
	/// <summary>
	/// Common metadata for entities within sys.dm_exec_requests
	/// </summary>
	public static class SysDmExecRequestsTraits
	{
		/// <summary>
		/// This literal repeats SCHEMA and NAME inside square brackets but is written out
		/// separately, so the three must be edited together.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_exec_requests]";

		public const int ID = -979629760;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_requests";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns

		/// <summary>
		/// Positions run from 1 to 53 with no gaps. An API that counts from zero would need one
		/// less: SESSION_ID would be 0 and QUERY_PLAN_HASH would be 52.
		/// </summary>
		public const int SESSION_ID_COLUMN_ID = 1;
		public const int REQUEST_ID_COLUMN_ID = 2;
		public const int START_TIME_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		public const int COMMAND_COLUMN_ID = 5;
		/// <summary>
		/// These positions belong to this class only. SQL_HANDLE is 6 here but 1 in
		/// SysDmExecQueryStatsTraits, so a like-named constant from another traits class cannot
		/// stand in for this one.
		/// </summary>
		public const int SQL_HANDLE_COLUMN_ID = 6;
		public const int STATEMENT_START_OFFSET_COLUMN_ID = 7;
		public const int STATEMENT_END_OFFSET_COLUMN_ID = 8;
		public const int PLAN_HANDLE_COLUMN_ID = 9;
		public const int DATABASE_ID_COLUMN_ID = 10;
		public const int USER_ID_COLUMN_ID = 11;
		public const int CONNECTION_ID_COLUMN_ID = 12;
		public const int BLOCKING_SESSION_ID_COLUMN_ID = 13;
		public const int WAIT_TYPE_COLUMN_ID = 14;
		public const int WAIT_TIME_COLUMN_ID = 15;
		public const int LAST_WAIT_TYPE_COLUMN_ID = 16;
		public const int WAIT_RESOURCE_COLUMN_ID = 17;
		public const int OPEN_TRANSACTION_COUNT_COLUMN_ID = 18;
		public const int OPEN_RESULTSET_COUNT_COLUMN_ID = 19;
		public const int TRANSACTION_ID_COLUMN_ID = 20;
		public const int CONTEXT_INFO_COLUMN_ID = 21;
		public const int PERCENT_COMPLETE_COLUMN_ID = 22;
		public const int ESTIMATED_COMPLETION_TIME_COLUMN_ID = 23;
		public const int CPU_TIME_COLUMN_ID = 24;
		public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 25;
		public const int SCHEDULER_ID_COLUMN_ID = 26;
		public const int TASK_ADDRESS_COLUMN_ID = 27;
		public const int READS_COLUMN_ID = 28;
		public const int WRITES_COLUMN_ID = 29;
		public const int LOGICAL_READS_COLUMN_ID = 30;
		/// <summary>
		/// The option columns from TEXT_SIZE at 31 through DEADLOCK_PRIORITY at 45 also appear in
		/// SysDmExecSessionsTraits, in the same order but six places lower, at 25 through 39.
		/// </summary>
		public const int TEXT_SIZE_COLUMN_ID = 31;
		public const int LANGUAGE_COLUMN_ID = 32;
		public const int DATE_FORMAT_COLUMN_ID = 33;
		public const int DATE_FIRST_COLUMN_ID = 34;
		public const int QUOTED_IDENTIFIER_COLUMN_ID = 35;
		public const int ARITHABORT_COLUMN_ID = 36;
		public const int ANSI_NULL_DFLT_ON_COLUMN_ID = 37;
		public const int ANSI_DEFAULTS_COLUMN_ID = 38;
		public const int ANSI_WARNINGS_COLUMN_ID = 39;
		public const int ANSI_PADDING_COLUMN_ID = 40;
		public const int ANSI_NULLS_COLUMN_ID = 41;
		public const int CONCAT_NULL_YIELDS_NULL_COLUMN_ID = 42;
		public const int TRANSACTION_ISOLATION_LEVEL_COLUMN_ID = 43;
		public const int LOCK_TIMEOUT_COLUMN_ID = 44;
		public const int DEADLOCK_PRIORITY_COLUMN_ID = 45;
		public const int ROW_COUNT_COLUMN_ID = 46;
		public const int PREV_ERROR_COLUMN_ID = 47;
		public const int NEST_LEVEL_COLUMN_ID = 48;
		public const int GRANTED_QUERY_MEMORY_COLUMN_ID = 49;
		public const int EXECUTING_MANAGED_CODE_COLUMN_ID = 50;
		public const int GROUP_ID_COLUMN_ID = 51;
		public const int QUERY_HASH_COLUMN_ID = 52;
		public const int QUERY_PLAN_HASH_COLUMN_ID = 53;

		#endregion
	}
}
