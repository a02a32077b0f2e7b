/*
 * Names sys.filetable_system_defined_objects, gives a negative ID and type code V, sets all four
 * table flags to false, and places its two columns at positions 1 and 2.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.filetable_system_defined_objects traits
	/// </summary>
	public static class SysFiletableSystemDefinedObjectsTraits
	{
		public const string FULL_NAME = "[sys].[filetable_system_defined_objects]";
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
