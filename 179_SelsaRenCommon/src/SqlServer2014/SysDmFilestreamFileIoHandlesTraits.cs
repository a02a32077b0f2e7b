/*
 * Names [sys].[dm_filestream_file_io_handles] and gives the ordinal of each of its ten columns, so
 * code can refer to the view and its result columns by constant rather than by literal.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmFilestreamFileIoHandlesTraits
	{
		public const string FULL_NAME = "[sys].[dm_filestream_file_io_handles]";
		public const int ID = -544912451;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_filestream_file_io_handles";
		/// <summary>
		/// "V" is SQL Server's type code for a view. All four flags below are false for this
		/// object.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals start at 1 and run without gaps up to 10.
		/// </summary>
		public const int HANDLE_CONTEXT_ADDRESS_COLUMN_ID = 1;
		public const int CREATION_REQUEST_ID_COLUMN_ID = 2;
		public const int CREATION_IRP_ID_COLUMN_ID = 3;
		public const int HANDLE_ID_COLUMN_ID = 4;
		public const int CREATION_CLIENT_THREAD_ID_COLUMN_ID = 5;
		public const int CREATION_CLIENT_PROCESS_ID_COLUMN_ID = 6;
		public const int FILESTREAM_TRANSACTION_ID_COLUMN_ID = 7;
		public const int ACCESS_TYPE_COLUMN_ID = 8;
		public const int LOGICAL_PATH_COLUMN_ID = 9;
		public const int PHYSICAL_PATH_COLUMN_ID = 10;
	}
}
