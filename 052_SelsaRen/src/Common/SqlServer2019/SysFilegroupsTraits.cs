/*
 * Constant metadata for the sys view filegroups, with ten columns numbered 1 to 10 in declaration
 * order.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysFilegroupsTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: filegroups
	/// </summary>
   	public const string FULL_NAME = "[sys].[filegroups]";

	public const int ID = -437;
	public const string SCHEMA = "sys";
	public const string NAME = "filegroups";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	public const int NAME_COLUMN_ID = 1;
	/// <summary>
	/// DATA_SPACE_ID at 2 comes right after NAME and is followed by the TYPE and TYPE_DESC pair at
	/// 3 and 4.
	/// </summary>
	public const int DATA_SPACE_ID_COLUMN_ID = 2;
	/// <summary>
	/// TYPE_COLUMN_ID is a column number. It is separate from the class-level TYPE constant, whose
	/// value is "V".
	/// </summary>
	public const int TYPE_COLUMN_ID = 3;
	public const int TYPE_DESC_COLUMN_ID = 4;
	public const int IS_DEFAULT_COLUMN_ID = 5;
	public const int IS_SYSTEM_COLUMN_ID = 6;
	public const int FILEGROUP_GUID_COLUMN_ID = 7;
	public const int LOG_FILEGROUP_ID_COLUMN_ID = 8;
	public const int IS_READ_ONLY_COLUMN_ID = 9;
	public const int IS_AUTOGROW_ALL_FILES_COLUMN_ID = 10;
	}
}
