/*
 * Collects constant metadata for sys.dm_exec_query_stats: its quoted full name, schema, name, the
 * type code "V" (a view in SQL Server's object type codes), four false flags and the one-based
 * positions of its 38 columns. Every member is a const, so code in other assemblies has these
 * values compiled in and must be rebuilt before it sees a change.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysDmExecQueryStatsTraits
	{
		/// <summary>
		/// FULL_NAME is its own literal and is not built from SCHEMA and NAME. Editing either of
		/// those needs the same edit here to keep the bracketed form in step.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_exec_query_stats]";

		public const int ID = -411581074;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_query_stats";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns

		public const int SQL_HANDLE_COLUMN_ID = 1;
		public const int STATEMENT_START_OFFSET_COLUMN_ID = 2;
		public const int STATEMENT_END_OFFSET_COLUMN_ID = 3;
		public const int PLAN_GENERATION_NUM_COLUMN_ID = 4;
		public const int PLAN_HANDLE_COLUMN_ID = 5;
		public const int CREATION_TIME_COLUMN_ID = 6;
		public const int LAST_EXECUTION_TIME_COLUMN_ID = 7;
		public const int EXECUTION_COUNT_COLUMN_ID = 8;
		/// <summary>
		/// The worker time, physical read, logical write, logical read, CLR time and elapsed time
		/// columns each come as a run of four, ordered total, last, min, max. For example, worker
		/// time spans 9 to 12.
		/// </summary>
		public const int TOTAL_WORKER_TIME_COLUMN_ID = 9;
		public const int LAST_WORKER_TIME_COLUMN_ID = 10;
		public const int MIN_WORKER_TIME_COLUMN_ID = 11;
		public const int MAX_WORKER_TIME_COLUMN_ID = 12;
		public const int TOTAL_PHYSICAL_READS_COLUMN_ID = 13;
		public const int LAST_PHYSICAL_READS_COLUMN_ID = 14;
		public const int MIN_PHYSICAL_READS_COLUMN_ID = 15;
		public const int MAX_PHYSICAL_READS_COLUMN_ID = 16;
		public const int TOTAL_LOGICAL_WRITES_COLUMN_ID = 17;
		public const int LAST_LOGICAL_WRITES_COLUMN_ID = 18;
		public const int MIN_LOGICAL_WRITES_COLUMN_ID = 19;
		public const int MAX_LOGICAL_WRITES_COLUMN_ID = 20;
		public const int TOTAL_LOGICAL_READS_COLUMN_ID = 21;
		public const int LAST_LOGICAL_READS_COLUMN_ID = 22;
		public const int MIN_LOGICAL_READS_COLUMN_ID = 23;
		public const int MAX_LOGICAL_READS_COLUMN_ID = 24;
		public const int TOTAL_CLR_TIME_COLUMN_ID = 25;
		public const int LAST_CLR_TIME_COLUMN_ID = 26;
		public const int MIN_CLR_TIME_COLUMN_ID = 27;
		public const int MAX_CLR_TIME_COLUMN_ID = 28;
		public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 29;
		public const int LAST_ELAPSED_TIME_COLUMN_ID = 30;
		public const int MIN_ELAPSED_TIME_COLUMN_ID = 31;
		public const int MAX_ELAPSED_TIME_COLUMN_ID = 32;
		public const int QUERY_HASH_COLUMN_ID = 33;
		public const int QUERY_PLAN_HASH_COLUMN_ID = 34;
		public const int TOTAL_ROWS_COLUMN_ID = 35;
		public const int LAST_ROWS_COLUMN_ID = 36;
		public const int MIN_ROWS_COLUMN_ID = 37;
		public const int MAX_ROWS_COLUMN_ID = 38;

		#endregion
	}
}
