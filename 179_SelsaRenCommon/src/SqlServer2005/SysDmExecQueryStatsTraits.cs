namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_exec_query_stats
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -411581074
	public static class SysDmExecQueryStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_query_stats]";
		public const int ID = -411581074;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_query_stats";
		/// <summary>
		/// A view, read without arguments.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 32 contiguous; the highest equals the column count.
		/// </summary>
		public const int SQL_HANDLE_COLUMN_ID = 1;
		/// <summary>
		/// The handle, offsets and plan fields take 1 to 5, ahead of the timing and counter blocks.
		/// </summary>
		public const int STATEMENT_START_OFFSET_COLUMN_ID = 2;
		public const int STATEMENT_END_OFFSET_COLUMN_ID = 3;
		public const int PLAN_GENERATION_NUM_COLUMN_ID = 4;
		public const int PLAN_HANDLE_COLUMN_ID = 5;
		public const int CREATION_TIME_COLUMN_ID = 6;
		public const int LAST_EXECUTION_TIME_COLUMN_ID = 7;
		public const int EXECUTION_COUNT_COLUMN_ID = 8;
		/// <summary>
		/// Each measure has four columns in fixed order TOTAL, LAST, MIN, MAX; worker time takes 9
		/// to 12.
		/// </summary>
		public const int TOTAL_WORKER_TIME_COLUMN_ID = 9;
		public const int LAST_WORKER_TIME_COLUMN_ID = 10;
		public const int MIN_WORKER_TIME_COLUMN_ID = 11;
		public const int MAX_WORKER_TIME_COLUMN_ID = 12;
		/// <summary>
		/// Measures follow in blocks of four: physical reads from 13, logical writes from 17,
		/// logical reads from 21, CLR time from 25, elapsed time from 29.
		/// </summary>
		public const int TOTAL_PHYSICAL_READS_COLUMN_ID = 13;
		public const int LAST_PHYSICAL_READS_COLUMN_ID = 14;
		public const int MIN_PHYSICAL_READS_COLUMN_ID = 15;
		public const int MAX_PHYSICAL_READS_COLUMN_ID = 16;
		public const int TOTAL_LOGICAL_WRITES_COLUMN_ID = 17;
		public const int LAST_LOGICAL_WRITES_COLUMN_ID = 18;
		public const int MIN_LOGICAL_WRITES_COLUMN_ID = 19;
		public const int MAX_LOGICAL_WRITES_COLUMN_ID = 20;
		/// <summary>
		/// Logical reads come after logical writes, at 21, not before them.
		/// </summary>
		public const int TOTAL_LOGICAL_READS_COLUMN_ID = 21;
		public const int LAST_LOGICAL_READS_COLUMN_ID = 22;
		public const int MIN_LOGICAL_READS_COLUMN_ID = 23;
		public const int MAX_LOGICAL_READS_COLUMN_ID = 24;
		public const int TOTAL_CLR_TIME_COLUMN_ID = 25;
		public const int LAST_CLR_TIME_COLUMN_ID = 26;
		public const int MIN_CLR_TIME_COLUMN_ID = 27;
		public const int MAX_CLR_TIME_COLUMN_ID = 28;
		/// <summary>
		/// The elapsed time block is the last; its MAX at 32 closes the row.
		/// </summary>
		public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 29;
		public const int LAST_ELAPSED_TIME_COLUMN_ID = 30;
		public const int MIN_ELAPSED_TIME_COLUMN_ID = 31;
		public const int MAX_ELAPSED_TIME_COLUMN_ID = 32;
	}
}
