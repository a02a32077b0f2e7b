/*
 * Holds constants describing sys.dm_exec_sql_text, whose type code IF is the SQL Server code for
 * an inline table-valued function. They cover the quoted name, an integer ID, schema and name,
 * four flags and five 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016
{

public static class SysDmExecSqlTextTraits
{
	public const string FULL_NAME = "[sys].[dm_exec_sql_text]";
	public const int ID = -245973352;
	public const string SCHEMA = "sys";
	public const string NAME = "dm_exec_sql_text";
	public const string TYPE = "IF";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;
	public const int DBID_COLUMN_ID = 1;
	public const int OBJECTID_COLUMN_ID = 2;
	public const int NUMBER_COLUMN_ID = 3;
	public const int ENCRYPTED_COLUMN_ID = 4;
	public const int TEXT_COLUMN_ID = 5;
}

}
