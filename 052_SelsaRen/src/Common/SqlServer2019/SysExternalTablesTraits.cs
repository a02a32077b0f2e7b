/*
 * Constant metadata for the sys view external_tables: its bracketed full name, ID, type code,
 * flags and twenty-six column numbers. The static class holds only constants, and these are
 * compiled into any caller that reads them.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysExternalTablesTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: external_tables
	/// </summary>
   	public const string FULL_NAME = "[sys].[external_tables]";

	public const int ID = -559;
	public const string SCHEMA = "sys";
	public const string NAME = "external_tables";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// Columns 1 to 12 follow the object column order shared with SysEdgeConstraintsTraits and
	/// SysExtendedProceduresTraits.
	/// </summary>
	public const int NAME_COLUMN_ID = 1;
	public const int OBJECT_ID_COLUMN_ID = 2;
	public const int PRINCIPAL_ID_COLUMN_ID = 3;
	public const int SCHEMA_ID_COLUMN_ID = 4;
	public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
	public const int TYPE_COLUMN_ID = 6;
	public const int TYPE_DESC_COLUMN_ID = 7;
	public const int CREATE_DATE_COLUMN_ID = 8;
	public const int MODIFY_DATE_COLUMN_ID = 9;
	public const int IS_MS_SHIPPED_COLUMN_ID = 10;
	public const int IS_PUBLISHED_COLUMN_ID = 11;
	public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
	/// <summary>
	/// This constant is the number, 13, of a column whose own name ends in column_id used. It
	/// carries the same _COLUMN_ID suffix as every other constant here.
	/// </summary>
	public const int MAX_COLUMN_ID_USED_COLUMN_ID = 13;
	public const int USES_ANSI_NULLS_COLUMN_ID = 14;
	/// <summary>
	/// DATA_SOURCE_ID at 15 and FILE_FORMAT_ID at 16 share their names with the first columns of
	/// SysExternalDataSourcesTraits and SysExternalFileFormatsTraits.
	/// </summary>
	public const int DATA_SOURCE_ID_COLUMN_ID = 15;
	public const int FILE_FORMAT_ID_COLUMN_ID = 16;
	public const int LOCATION_COLUMN_ID = 17;
	public const int REJECT_TYPE_COLUMN_ID = 18;
	public const int REJECT_VALUE_COLUMN_ID = 19;
	public const int REJECT_SAMPLE_VALUE_COLUMN_ID = 20;
	public const int DISTRIBUTION_TYPE_COLUMN_ID = 21;
	public const int DISTRIBUTION_DESC_COLUMN_ID = 22;
	public const int SHARDING_COL_ID_COLUMN_ID = 23;
	public const int REMOTE_SCHEMA_NAME_COLUMN_ID = 24;
	public const int REMOTE_OBJECT_NAME_COLUMN_ID = 25;
	public const int REJECTED_ROW_LOCATION_COLUMN_ID = 26;
	}
}
