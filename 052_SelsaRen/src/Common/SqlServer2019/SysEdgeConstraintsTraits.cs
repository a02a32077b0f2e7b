/*
 * Constant metadata for the sys view edge_constraints: its bracketed name, ID, type code, flags
 * and seventeen column numbers, held in a static class with no behavior or state.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysEdgeConstraintsTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: edge_constraints
	/// </summary>
   	public const string FULL_NAME = "[sys].[edge_constraints]";

	public const int ID = -601;
	public const string SCHEMA = "sys";
	public const string NAME = "edge_constraints";
	/// <summary>
	/// TYPE is the object's own type code. TYPE_COLUMN_ID further down is a column number, and the
	/// two constants are unrelated despite the shared word.
	/// </summary>
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// Column numbers run from 1 to 17. The first twelve, NAME through IS_SCHEMA_PUBLISHED, follow
	/// the same order as in SysExtendedProceduresTraits and SysExternalTablesTraits.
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
	public const int IS_DISABLED_COLUMN_ID = 13;
	public const int IS_NOT_TRUSTED_COLUMN_ID = 14;
	public const int IS_SYSTEM_NAMED_COLUMN_ID = 15;
	public const int DELETE_REFERENTIAL_ACTION_COLUMN_ID = 16;
	public const int DELETE_REFERENTIAL_ACTION_DESC_COLUMN_ID = 17;
	}
}
