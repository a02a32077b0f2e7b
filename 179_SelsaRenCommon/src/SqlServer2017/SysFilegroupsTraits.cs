/*
 * Constants for sys.filegroups: its naming, a negative ID, type code V, four table flags all
 * false, and ten column positions numbered 1 through 10.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.filegroups traits
	/// </summary>
	public static class SysFilegroupsTraits
	{
		public const string FULL_NAME = "[sys].[filegroups]";
		public const int ID = -437;
		public const string SCHEMA = "sys";
		public const string NAME = "filegroups";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// NAME comes first here and DATA_SPACE_ID second, so the identifier is not at position 1.
		/// IS_AUTOGROW_ALL_FILES, at 10, is the last column.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int DATA_SPACE_ID_COLUMN_ID = 2;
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
