/*
 * Holds constants describing the view sys.dm_external_script_execution_stats. They cover the
 * quoted name, an integer ID, schema and name, type V, four false flags and three 1-based column
 * ordinals, with language at 1.
 */
namespace SelsaRen.Common.SqlServer2016
{

public static class SysDmExternalScriptExecutionStatsTraits
{
	public const string FULL_NAME = "[sys].[dm_external_script_execution_stats]";
	public const int ID = -720428490;
	public const string SCHEMA = "sys";
	public const string NAME = "dm_external_script_execution_stats";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;
	public const int LANGUAGE_COLUMN_ID = 1;
	public const int COUNTER_NAME_COLUMN_ID = 2;
	public const int COUNTER_VALUE_COLUMN_ID = 3;
}

}
