/*
 * Holds constants for sys.filetables: its bracketed and split names, an ID, the view type code,
 * four false flags and positions 1 to 5 of its columns.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysFiletablesTraits  {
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
		/// <summary>
		/// The directory name (3) comes before the collation, which is given as an ID (4) and then
		/// a name (5).
		/// </summary>
		public const int DIRECTORY_NAME_COLUMN_ID = 3;
		public const int FILENAME_COLLATION_ID_COLUMN_ID = 4;
		public const int FILENAME_COLLATION_NAME_COLUMN_ID = 5;
	}
}
