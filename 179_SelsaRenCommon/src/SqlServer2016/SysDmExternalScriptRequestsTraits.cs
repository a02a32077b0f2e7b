/*
 * Holds constants describing the view sys.dm_external_script_requests. They cover the quoted name,
 * an integer ID, schema and name, type V, four false flags and four gapless column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016
{

public static class SysDmExternalScriptRequestsTraits
{
	public const string FULL_NAME = "[sys].[dm_external_script_requests]";
	public const int ID = -611131535;
	public const string SCHEMA = "sys";
	public const string NAME = "dm_external_script_requests";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;
	/// <summary>
	/// Ordinal 1 here; the same-named column is 58 in SysDmExecRequestsTraits.
	/// </summary>
	public const int EXTERNAL_SCRIPT_REQUEST_ID_COLUMN_ID = 1;
	public const int LANGUAGE_COLUMN_ID = 2;
	public const int DEGREE_OF_PARALLELISM_COLUMN_ID = 3;
	public const int EXTERNAL_USER_NAME_COLUMN_ID = 4;
}

}
