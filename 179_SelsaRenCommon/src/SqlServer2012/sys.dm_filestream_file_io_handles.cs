/*
 * Declares constant metadata for sys.dm_filestream_file_io_handles, type code "V", with four false
 * flags and one-based positions for its 10 columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
	/// <summary>
	/// Common metadata for entities within sys.dm_filestream_file_io_handles
	/// </summary>
	public static class SysDmFilestreamFileIoHandlesTraits
	{
		public const string FULL_NAME = "[sys].[dm_filestream_file_io_handles]";

		public const int ID = -544912451;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_filestream_file_io_handles";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns

		/// <summary>
		/// HANDLE_CONTEXT_ADDRESS is 1 here but 10 in SysDmFilestreamFileIoRequestsTraits, and
		/// HANDLE_ID is 4 here but 7 there. Each class's numbers apply only to its own view.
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

		#endregion
	}
}
