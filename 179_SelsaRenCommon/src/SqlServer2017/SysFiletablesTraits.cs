/*
 * Constants for sys.filetables: its bracketed name, a negative ID, type code V, four table flags
 * all false, and five column positions numbered 1 to 5.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.filetables traits
	/// </summary>
	public static class SysFiletablesTraits
	{
		public const string FULL_NAME = "[sys].[filetables]";
		public const int ID = -516;
		public const string SCHEMA = "sys";
		public const string NAME = "filetables";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// OBJECT_ID is 1 here, as in SysFiletableSystemDefinedObjectsTraits.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int IS_ENABLED_COLUMN_ID = 2;
		public const int DIRECTORY_NAME_COLUMN_ID = 3;
		public const int FILENAME_COLLATION_ID_COLUMN_ID = 4;
		public const int FILENAME_COLLATION_NAME_COLUMN_ID = 5;
	}
}
