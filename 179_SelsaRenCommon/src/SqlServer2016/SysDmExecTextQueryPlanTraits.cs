/*
 * Holds constants for sys.dm_exec_text_query_plan, type IF (inline table-valued function in SQL
 * Server object type codes). They cover the quoted name, an integer ID, schema and name, four
 * flags and five gapless column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016
{

public static class SysDmExecTextQueryPlanTraits
{
	public const string FULL_NAME = "[sys].[dm_exec_text_query_plan]";
	public const int ID = -759672739;
	public const string SCHEMA = "sys";
	public const string NAME = "dm_exec_text_query_plan";
	public const string TYPE = "IF";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;
	/// <summary>
	/// Columns 1 to 4 share names and ordinals with SysDmExecSqlTextTraits; only column 5 differs.
	/// </summary>
	public const int DBID_COLUMN_ID = 1;
	public const int OBJECTID_COLUMN_ID = 2;
	public const int NUMBER_COLUMN_ID = 3;
	public const int ENCRYPTED_COLUMN_ID = 4;
	public const int QUERY_PLAN_COLUMN_ID = 5;
}

}
