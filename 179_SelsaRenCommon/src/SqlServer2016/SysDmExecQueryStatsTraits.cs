/*
 * Holds compile-time metadata for the SQL Server object sys.dm_exec_query_stats as constants. It
 * gives a bracket-quoted full name, an integer ID, the schema and short name, the object type code
 * and four classification flags. It also gives one 1-based ordinal for each column. Nothing is
 * computed or stored at run time. Because every member is const, each value is copied into any
 * referencing assembly at build time, so a change here reaches that code only after it is rebuilt.
 */
namespace SelsaRen.Common.SqlServer2016
{

public static class SysDmExecQueryStatsTraits
{
	/// <summary>
	/// Written out by hand as "[" + SCHEMA + "].[" + NAME + "]", giving
	/// "[sys].[dm_exec_query_stats]". Nothing derives it from the two strings below, so renaming
	/// SCHEMA or NAME means editing this string as well.
	/// </summary>
	public const string FULL_NAME = "[sys].[dm_exec_query_stats]";
	/// <summary>
	/// A fixed negative integer used exactly as given; nothing in this class computes it or relates
	/// it to the other members.
	/// </summary>
	public const int ID = -411581074;
	public const string SCHEMA = "sys";
	public const string NAME = "dm_exec_query_stats";
	/// <summary>
	/// V is the SQL Server object type code for a view.
	/// </summary>
	public const string TYPE = "V";
	/// <summary>
	/// All four flags in this group are false for this object.
	/// </summary>
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;
	/// <summary>
	/// Column ordinals start at 1 and run without gaps up to 64, so the last ID equals the column
	/// count. A zero-based reader index for the same column is one less.
	/// </summary>
	public const int SQL_HANDLE_COLUMN_ID = 1;
	public const int STATEMENT_START_OFFSET_COLUMN_ID = 2;
	public const int STATEMENT_END_OFFSET_COLUMN_ID = 3;
	public const int PLAN_GENERATION_NUM_COLUMN_ID = 4;
	public const int PLAN_HANDLE_COLUMN_ID = 5;
	public const int CREATION_TIME_COLUMN_ID = 6;
	public const int LAST_EXECUTION_TIME_COLUMN_ID = 7;
	public const int EXECUTION_COUNT_COLUMN_ID = 8;
	/// <summary>
	/// From here most metrics come in runs of four in TOTAL, LAST, MIN, MAX order. Worker time
	/// takes 9 to 12, so within any run MIN is the TOTAL ordinal plus 2.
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
	/// <summary>
	/// The two hash columns, 33 and 34, break the runs of four, which resume with rows at 35 to 38.
	/// </summary>
	public const int QUERY_HASH_COLUMN_ID = 33;
	public const int QUERY_PLAN_HASH_COLUMN_ID = 34;
	public const int TOTAL_ROWS_COLUMN_ID = 35;
	public const int LAST_ROWS_COLUMN_ID = 36;
	public const int MIN_ROWS_COLUMN_ID = 37;
	public const int MAX_ROWS_COLUMN_ID = 38;
	/// <summary>
	/// A second break at 39 and 40. From 41 to 64 the runs of four continue unbroken, ending with
	/// used threads at 61 to 64.
	/// </summary>
	public const int STATEMENT_SQL_HANDLE_COLUMN_ID = 39;
	public const int STATEMENT_CONTEXT_ID_COLUMN_ID = 40;
	public const int TOTAL_DOP_COLUMN_ID = 41;
	public const int LAST_DOP_COLUMN_ID = 42;
	public const int MIN_DOP_COLUMN_ID = 43;
	public const int MAX_DOP_COLUMN_ID = 44;
	public const int TOTAL_GRANT_KB_COLUMN_ID = 45;
	public const int LAST_GRANT_KB_COLUMN_ID = 46;
	public const int MIN_GRANT_KB_COLUMN_ID = 47;
	public const int MAX_GRANT_KB_COLUMN_ID = 48;
	public const int TOTAL_USED_GRANT_KB_COLUMN_ID = 49;
	public const int LAST_USED_GRANT_KB_COLUMN_ID = 50;
	public const int MIN_USED_GRANT_KB_COLUMN_ID = 51;
	public const int MAX_USED_GRANT_KB_COLUMN_ID = 52;
	public const int TOTAL_IDEAL_GRANT_KB_COLUMN_ID = 53;
	public const int LAST_IDEAL_GRANT_KB_COLUMN_ID = 54;
	public const int MIN_IDEAL_GRANT_KB_COLUMN_ID = 55;
	public const int MAX_IDEAL_GRANT_KB_COLUMN_ID = 56;
	public const int TOTAL_RESERVED_THREADS_COLUMN_ID = 57;
	public const int LAST_RESERVED_THREADS_COLUMN_ID = 58;
	public const int MIN_RESERVED_THREADS_COLUMN_ID = 59;
	public const int MAX_RESERVED_THREADS_COLUMN_ID = 60;
	public const int TOTAL_USED_THREADS_COLUMN_ID = 61;
	public const int LAST_USED_THREADS_COLUMN_ID = 62;
	public const int MIN_USED_THREADS_COLUMN_ID = 63;
	public const int MAX_USED_THREADS_COLUMN_ID = 64;
}

}
