/*
 * Holds constants describing sys.dm_exec_session_wait_stats. They cover the quoted name, an
 * integer ID, schema and name, view type V, four false flags and six consecutive 1-based column
 * ordinals.
 */
namespace SelsaRen.Common.SqlServer2016
{

public static class SysDmExecSessionWaitStatsTraits
{
	public const string FULL_NAME = "[sys].[dm_exec_session_wait_stats]";
	public const int ID = -819096169;
	public const string SCHEMA = "sys";
	public const string NAME = "dm_exec_session_wait_stats";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;
	public const int SESSION_ID_COLUMN_ID = 1;
	/// <summary>
	/// WAIT_TYPE is 2 here but 14 in SysDmExecRequestsTraits, so each ordinal applies only within
	/// its own class.
	/// </summary>
	public const int WAIT_TYPE_COLUMN_ID = 2;
	public const int WAITING_TASKS_COUNT_COLUMN_ID = 3;
	public const int WAIT_TIME_MS_COLUMN_ID = 4;
	public const int MAX_WAIT_TIME_MS_COLUMN_ID = 5;
	public const int SIGNAL_WAIT_TIME_MS_COLUMN_ID = 6;
}

}
