/*
 * Describes the view [sys].[sysdatabases], object ID -202, through constants for its names, type
 * V, all-false flags and twelve column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSysdatabasesTraits
	{
		public const string FULL_NAME = "[sys].[sysdatabases]";
		public const int ID = -202;
		public const string SCHEMA = "sys";
		public const string NAME = "sysdatabases";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// NAME comes first at 1 and DBID second, whereas SysSysdbregTraits places ID at 1 and NAME
		/// at 2.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int DBID_COLUMN_ID = 2;
		public const int SID_COLUMN_ID = 3;
		public const int MODE_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		public const int STATUS2_COLUMN_ID = 6;
		public const int CRDATE_COLUMN_ID = 7;
		public const int RESERVED_COLUMN_ID = 8;
		public const int CATEGORY_COLUMN_ID = 9;
		public const int CMPTLEVEL_COLUMN_ID = 10;
		public const int FILENAME_COLUMN_ID = 11;
		public const int VERSION_COLUMN_ID = 12;
	}
}
