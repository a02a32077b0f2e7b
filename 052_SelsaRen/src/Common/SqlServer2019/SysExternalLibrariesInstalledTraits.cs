/*
 * Constant metadata for the sys view external_libraries_installed, with six columns numbered 1 to
 * 6, held as compile-time constants in a static class with no state.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysExternalLibrariesInstalledTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: external_libraries_installed
	/// </summary>
   	public const string FULL_NAME = "[sys].[external_libraries_installed]";

	public const int ID = -605;
	public const string SCHEMA = "sys";
	public const string NAME = "external_libraries_installed";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// DB_ID leads at 1, then PRINCIPAL_ID, LANGUAGE_ID and EXTERNAL_LIBRARY_ID take 2 to 4. NAME
	/// and MDVERSION close the list at 5 and 6.
	/// </summary>
	public const int DB_ID_COLUMN_ID = 1;
	public const int PRINCIPAL_ID_COLUMN_ID = 2;
	public const int LANGUAGE_ID_COLUMN_ID = 3;
	public const int EXTERNAL_LIBRARY_ID_COLUMN_ID = 4;
	public const int NAME_COLUMN_ID = 5;
	public const int MDVERSION_COLUMN_ID = 6;
	}
}
