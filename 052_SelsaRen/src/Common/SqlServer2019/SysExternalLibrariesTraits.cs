/*
 * Constant metadata for the sys view external_libraries, with six columns numbered 1 to 6 and no
 * behavior.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysExternalLibrariesTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: external_libraries
	/// </summary>
   	public const string FULL_NAME = "[sys].[external_libraries]";

	public const int ID = -588;
	public const string SCHEMA = "sys";
	public const string NAME = "external_libraries";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// EXTERNAL_LIBRARY_ID is column 1 here but column 4 in SysExternalLibrariesInstalledTraits, so
	/// its number must come from the class that matches the view being read.
	/// </summary>
	public const int EXTERNAL_LIBRARY_ID_COLUMN_ID = 1;
	public const int NAME_COLUMN_ID = 2;
	public const int PRINCIPAL_ID_COLUMN_ID = 3;
	public const int LANGUAGE_COLUMN_ID = 4;
	public const int SCOPE_COLUMN_ID = 5;
	public const int SCOPE_DESC_COLUMN_ID = 6;
	}
}
