/*
 * Names the sys.dm_db_file_space_usage view and numbers its seven columns 1 to 7, with no
 * behaviour beyond the constants.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDmDbFileSpaceUsage object.
	/// </summary>
	public static class SysDmDbFileSpaceUsageTraits
	{
		/// <summary>
		/// Must stay equal to the bracketed SCHEMA and NAME joined by a dot.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_db_file_space_usage]";
		public const int ID = -277581021;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_file_space_usage";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int FILE_ID_COLUMN_ID = 2;
		/// <summary>
		/// The five page-count columns run unbroken from 3 to 7, after the database and file IDs at
		/// 1 and 2.
		/// </summary>
		public const int UNALLOCATED_EXTENT_PAGE_COUNT_COLUMN_ID = 3;
		public const int VERSION_STORE_RESERVED_PAGE_COUNT_COLUMN_ID = 4;
		public const int USER_OBJECT_RESERVED_PAGE_COUNT_COLUMN_ID = 5;
		public const int INTERNAL_OBJECT_RESERVED_PAGE_COUNT_COLUMN_ID = 6;
		public const int MIXED_EXTENT_PAGE_COUNT_COLUMN_ID = 7;
		#endregion Column trait constants
	}
}
