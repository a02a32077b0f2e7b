/*
 * Holds constants for sys.dm_exec_xml_handles, type code IF (an inline table-valued function in
 * SQL Server codes). They cover the quoted name, an integer ID, schema and name, four flags and
 * twelve gapless 1-based column ordinals. Being const, they are compiled into calling code as
 * literal values.
 */
namespace SelsaRen.Common.SqlServer2016
{

public static class SysDmExecXmlHandlesTraits
{
	public const string FULL_NAME = "[sys].[dm_exec_xml_handles]";
	public const int ID = -803153672;
	public const string SCHEMA = "sys";
	public const string NAME = "dm_exec_xml_handles";
	public const string TYPE = "IF";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;
	public const int SESSION_ID_COLUMN_ID = 1;
	public const int DOCUMENT_ID_COLUMN_ID = 2;
	public const int NAMESPACE_DOCUMENT_ID_COLUMN_ID = 3;
	public const int SQL_HANDLE_COLUMN_ID = 4;
	/// <summary>
	/// The two statement offsets are 5 and 6 here, against 2 and 3 in SysDmExecQueryStatsTraits and
	/// 7 and 8 in SysDmExecRequestsTraits.
	/// </summary>
	public const int STATEMENT_START_OFFSET_COLUMN_ID = 5;
	public const int STATEMENT_END_OFFSET_COLUMN_ID = 6;
	public const int CREATION_TIME_COLUMN_ID = 7;
	public const int ORIGINAL_DOCUMENT_SIZE_BYTES_COLUMN_ID = 8;
	public const int ORIGINAL_NAMESPACE_DOCUMENT_SIZE_BYTES_COLUMN_ID = 9;
	public const int NUM_OPENXML_CALLS_COLUMN_ID = 10;
	public const int DORMANT_DURATION_MS_COLUMN_ID = 11;
	public const int ROW_COUNT_COLUMN_ID = 12;
}

}
