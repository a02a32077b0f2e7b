
/*
 * Holds the constant description of the sys.filegroups view: its bracketed full name, ID, schema,
 * type code "V", four false flags and eight consecutive column IDs running from NAME at 1 to
 * IS_READ_ONLY at 8.
 */
namespace SelsaRen.Common.SqlServer2008
{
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
		/// The IDs are consecutive, so the last one also gives the column count, which is eight
		/// here.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;

		public const int DATA_SPACE_ID_COLUMN_ID = 2;

		public const int TYPE_COLUMN_ID = 3;

		public const int TYPE_DESC_COLUMN_ID = 4;

		public const int IS_DEFAULT_COLUMN_ID = 5;

		public const int FILEGROUP_GUID_COLUMN_ID = 6;

		public const int LOG_FILEGROUP_ID_COLUMN_ID = 7;

		public const int IS_READ_ONLY_COLUMN_ID = 8;

	}
}
