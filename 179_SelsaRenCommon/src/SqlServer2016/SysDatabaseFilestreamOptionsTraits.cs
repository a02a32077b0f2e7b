/*
 * Constants that name the catalog view [sys].[database_filestream_options] and number its four
 * columns 1 to 4, with database_id first.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDatabaseFilestreamOptionsTraits
	{
		public const string FULL_NAME = "[sys].[database_filestream_options]";
		public const int ID = -265;
		public const string SCHEMA = "sys";
		public const string NAME = "database_filestream_options";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Each *_COLUMN_ID is a 1-based column position, so 4 is the last column, directory_name.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int NON_TRANSACTED_ACCESS_COLUMN_ID = 2;
		public const int NON_TRANSACTED_ACCESS_DESC_COLUMN_ID = 3;
		public const int DIRECTORY_NAME_COLUMN_ID = 4;
	}
}
