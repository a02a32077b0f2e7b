/*
 * Constant metadata for the sys view extended_properties, whose six columns are numbered 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysExtendedPropertiesTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: extended_properties
	/// </summary>
   	public const string FULL_NAME = "[sys].[extended_properties]";

	public const int ID = -449;
	public const string SCHEMA = "sys";
	public const string NAME = "extended_properties";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// CLASS and CLASS_DESC come first at 1 and 2, followed by MAJOR_ID, MINOR_ID, NAME and VALUE
	/// at 3 to 6. NAME is column 5 here, not column 1 as in several other traits classes.
	/// </summary>
	public const int CLASS_COLUMN_ID = 1;
	public const int CLASS_DESC_COLUMN_ID = 2;
	public const int MAJOR_ID_COLUMN_ID = 3;
	public const int MINOR_ID_COLUMN_ID = 4;
	public const int NAME_COLUMN_ID = 5;
	public const int VALUE_COLUMN_ID = 6;
	}
}
