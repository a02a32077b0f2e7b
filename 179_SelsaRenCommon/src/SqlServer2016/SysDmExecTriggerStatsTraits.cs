/*
 * Holds compile-time constants describing the SQL Server view sys.dm_exec_trigger_stats. They
 * cover the quoted name, an integer ID, schema and name, type code V, four false flags and 29
 * gapless 1-based column ordinals. Being const, the values are inlined into any code that reads
 * them.
 */
namespace SelsaRen.Common.SqlServer2016
{

public static class SysDmExecTriggerStatsTraits
{
	public const string FULL_NAME = "[sys].[dm_exec_trigger_stats]";
	public const int ID = -244284919;
	public const string SCHEMA = "sys";
	public const string NAME = "dm_exec_trigger_stats";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;
	public const int DATABASE_ID_COLUMN_ID = 1;
	public const int OBJECT_ID_COLUMN_ID = 2;
	public const int TYPE_COLUMN_ID = 3;
	public const int TYPE_DESC_COLUMN_ID = 4;
	public const int SQL_HANDLE_COLUMN_ID = 5;
	public const int PLAN_HANDLE_COLUMN_ID = 6;
	public const int CACHED_TIME_COLUMN_ID = 7;
	public const int LAST_EXECUTION_TIME_COLUMN_ID = 8;
	public const int EXECUTION_COUNT_COLUMN_ID = 9;
	/// <summary>
	/// From 10 to 29 the metrics come in runs of four (TOTAL, LAST, MIN, MAX). Worker time through
	/// logical reads each sit one above the same run in SysDmExecQueryStatsTraits;
	/// TOTAL_WORKER_TIME is 10 here and 9 there. Elapsed time follows directly at 26, since no CLR
	/// run lies between.
	/// </summary>
	public const int TOTAL_WORKER_TIME_COLUMN_ID = 10;
	public const int LAST_WORKER_TIME_COLUMN_ID = 11;
	public const int MIN_WORKER_TIME_COLUMN_ID = 12;
	public const int MAX_WORKER_TIME_COLUMN_ID = 13;
	public const int TOTAL_PHYSICAL_READS_COLUMN_ID = 14;
	public const int LAST_PHYSICAL_READS_COLUMN_ID = 15;
	public const int MIN_PHYSICAL_READS_COLUMN_ID = 16;
	public const int MAX_PHYSICAL_READS_COLUMN_ID = 17;
	public const int TOTAL_LOGICAL_WRITES_COLUMN_ID = 18;
	public const int LAST_LOGICAL_WRITES_COLUMN_ID = 19;
	public const int MIN_LOGICAL_WRITES_COLUMN_ID = 20;
	public const int MAX_LOGICAL_WRITES_COLUMN_ID = 21;
	public const int TOTAL_LOGICAL_READS_COLUMN_ID = 22;
	public const int LAST_LOGICAL_READS_COLUMN_ID = 23;
	public const int MIN_LOGICAL_READS_COLUMN_ID = 24;
	public const int MAX_LOGICAL_READS_COLUMN_ID = 25;
	public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 26;
	public const int LAST_ELAPSED_TIME_COLUMN_ID = 27;
	public const int MIN_ELAPSED_TIME_COLUMN_ID = 28;
	/// <summary>
	/// Last of 29 ordinals, so 29 is the column count.
	/// </summary>
	public const int MAX_ELAPSED_TIME_COLUMN_ID = 29;
}

}
