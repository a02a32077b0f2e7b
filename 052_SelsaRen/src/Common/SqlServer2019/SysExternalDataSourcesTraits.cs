/*
 * Constant metadata for the sys view external_data_sources: its bracketed full name, ID, type
 * code, flags and eleven column numbers.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysExternalDataSourcesTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: external_data_sources
	/// </summary>
   	public const string FULL_NAME = "[sys].[external_data_sources]";

	public const int ID = -565;
	public const string SCHEMA = "sys";
	public const string NAME = "external_data_sources";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	public const int DATA_SOURCE_ID_COLUMN_ID = 1;
	/// <summary>
	/// NAME is column 2 here because DATA_SOURCE_ID holds 1. NAME's number therefore differs
	/// between traits classes and has to be read from the matching class.
	/// </summary>
	public const int NAME_COLUMN_ID = 2;
	public const int LOCATION_COLUMN_ID = 3;
	/// <summary>
	/// TYPE_DESC comes before TYPE here, at 4 then 5, which reverses the code-then-description
	/// order used elsewhere.
	/// </summary>
	public const int TYPE_DESC_COLUMN_ID = 4;
	public const int TYPE_COLUMN_ID = 5;
	public const int RESOURCE_MANAGER_LOCATION_COLUMN_ID = 6;
	public const int CREDENTIAL_ID_COLUMN_ID = 7;
	public const int DATABASE_NAME_COLUMN_ID = 8;
	public const int SHARD_MAP_NAME_COLUMN_ID = 9;
	public const int CONNECTION_OPTIONS_COLUMN_ID = 10;
	public const int PUSHDOWN_COLUMN_ID = 11;
	}
}
