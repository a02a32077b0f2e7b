/*
 * Constant metadata for the sys view extended_procedures, with thirteen column numbers, in a
 * static class that only holds values.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysExtendedProceduresTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: extended_procedures
	/// </summary>
   	public const string FULL_NAME = "[sys].[extended_procedures]";

	public const int ID = -388;
	public const string SCHEMA = "sys";
	public const string NAME = "extended_procedures";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// Columns 1 to 12, from NAME through IS_SCHEMA_PUBLISHED, repeat the object column order also
	/// seen in SysEdgeConstraintsTraits and SysExternalTablesTraits.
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
	/// DLL_NAME is the one column beyond that shared set, numbered 13.
	/// </summary>
	public const int DLL_NAME_COLUMN_ID = 13;
	}
}
