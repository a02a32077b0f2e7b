/*
 * Constant metadata for the sys view external_library_files, whose four columns are numbered 1 to
 * 4.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysExternalLibraryFilesTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: external_library_files
	/// </summary>
   	public const string FULL_NAME = "[sys].[external_library_files]";

	public const int ID = -589;
	public const string SCHEMA = "sys";
	public const string NAME = "external_library_files";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// EXTERNAL_LIBRARY_ID is column 1, as in SysExternalLibrariesTraits. PLATFORM and
	/// PLATFORM_DESC follow as a code and description pair at 3 and 4.
	/// </summary>
	public const int EXTERNAL_LIBRARY_ID_COLUMN_ID = 1;
	public const int CONTENT_COLUMN_ID = 2;
	public const int PLATFORM_COLUMN_ID = 3;
	public const int PLATFORM_DESC_COLUMN_ID = 4;
	}
}
