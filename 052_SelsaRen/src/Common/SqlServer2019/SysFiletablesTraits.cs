/*
 * Constant metadata for the sys view filetables, with five columns numbered 1 to 5 and OBJECT_ID
 * first.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysFiletablesTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: filetables
	/// </summary>
   	public const string FULL_NAME = "[sys].[filetables]";

	public const int ID = -516;
	public const string SCHEMA = "sys";
	public const string NAME = "filetables";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	public const int OBJECT_ID_COLUMN_ID = 1;
	public const int IS_ENABLED_COLUMN_ID = 2;
	public const int DIRECTORY_NAME_COLUMN_ID = 3;
	/// <summary>
	/// FILENAME_COLLATION_ID and FILENAME_COLLATION_NAME take 4 and 5. They form an id-then-name
	/// pair, rather than the code-then-_DESC pairs used elsewhere.
	/// </summary>
	public const int FILENAME_COLLATION_ID_COLUMN_ID = 4;
	public const int FILENAME_COLLATION_NAME_COLUMN_ID = 5;
	}
}
