/*
 * Constant metadata for the sys view filetable_system_defined_objects, which has just two columns:
 * OBJECT_ID at 1 and PARENT_OBJECT_ID at 2.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysFiletableSystemDefinedObjectsTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: filetable_system_defined_objects
	/// </summary>
   	public const string FULL_NAME = "[sys].[filetable_system_defined_objects]";

	/// <summary>
	/// ID is a fixed negative integer compiled into callers. It is unrelated to the OBJECT_ID
	/// column number below.
	/// </summary>
	public const int ID = -517;
	public const string SCHEMA = "sys";
	public const string NAME = "filetable_system_defined_objects";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	public const int OBJECT_ID_COLUMN_ID = 1;
	public const int PARENT_OBJECT_ID_COLUMN_ID = 2;
	}
}
