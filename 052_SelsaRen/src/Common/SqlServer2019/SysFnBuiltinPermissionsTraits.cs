/*
 * Constant metadata for the sys table-valued function fn_builtin_permissions, with six column
 * numbers for its result.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysFnBuiltinPermissionsTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table Valued Function: fn_builtin_permissions
	/// </summary>
   	public const string FULL_NAME = "[sys].[fn_builtin_permissions]";

	public const int ID = -413116802;
	public const string SCHEMA = "sys";
	public const string NAME = "fn_builtin_permissions";
	/// <summary>
	/// "IF" is SQL Server's object type code for an inline table-valued function, unlike the "V"
	/// used by the view classes.
	/// </summary>
	public const string TYPE = "IF";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	public const int CLASS_DESC_COLUMN_ID = 1;
	public const int PERMISSION_NAME_COLUMN_ID = 2;
	public const int TYPE_COLUMN_ID = 3;
	public const int COVERING_PERMISSION_NAME_COLUMN_ID = 4;
	public const int PARENT_CLASS_DESC_COLUMN_ID = 5;
	public const int PARENT_COVERING_PERMISSION_NAME_COLUMN_ID = 6;
	}
}
