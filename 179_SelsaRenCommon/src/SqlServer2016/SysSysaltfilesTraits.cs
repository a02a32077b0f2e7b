/*
 * Describes [sys].[sysaltfiles] with const identity values and the positions of its ten columns.
 * Despite the sys-prefixed name, it carries type V with all flags false, like the view classes
 * rather than the S-typed ones.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysSysaltfilesTraits
	{
		public const string FULL_NAME = @"[sys].[sysaltfiles]";
		public const int ID = -192;
		public const string SCHEMA = @"sys";
		public const string NAME = @"sysaltfiles";
		public const string TYPE = @"V";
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
		public const int DBID_COLUMN_ID = 8;
		/// <summary>
		/// The logical name and the file name take the last two positions, 9 and 10.
		/// </summary>
		public const int NAME_COLUMN_ID = 9;
		public const int FILENAME_COLUMN_ID = 10;
	}
}
