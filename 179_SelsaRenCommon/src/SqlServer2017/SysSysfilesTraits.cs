/*
 * Constants for [sys].[sysfiles]: type "V", ID -143, all flags false, and ordinals 1 to 9 for its
 * nine columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysfilesTraits
	{
		public const string FULL_NAME = "[sys].[sysfiles]";
		public const int ID = -143;
		public const string SCHEMA = "sys";
		public const string NAME = "sysfiles";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int FILEID_COLUMN_ID = 1;
		public const int GROUPID_COLUMN_ID = 2;
		public const int SIZE_COLUMN_ID = 3;
		public const int MAXSIZE_COLUMN_ID = 4;
		public const int GROWTH_COLUMN_ID = 5;
		public const int STATUS_COLUMN_ID = 6;
		public const int PERF_COLUMN_ID = 7;
		/// <summary>
		/// NAME and FILENAME come last here, at 8 and 9, while SysSysfiles1Traits puts them at 3
		/// and 4.
		/// </summary>
		public const int NAME_COLUMN_ID = 8;
		public const int FILENAME_COLUMN_ID = 9;
	}
}
