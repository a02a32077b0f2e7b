/*
 * Holds constants describing the view sys.dm_filestream_file_io_requests. They cover the quoted
 * name, an integer ID, schema and name, type V, four false flags and eleven consecutive 1-based
 * column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016
{

public static class SysDmFilestreamFileIoRequestsTraits
{
	public const string FULL_NAME = "[sys].[dm_filestream_file_io_requests]";
	public const int ID = -526177689;
	public const string SCHEMA = "sys";
	public const string NAME = "dm_filestream_file_io_requests";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;
	public const int REQUEST_CONTEXT_ADDRESS_COLUMN_ID = 1;
	public const int CURRENT_SPID_COLUMN_ID = 2;
	public const int REQUEST_TYPE_COLUMN_ID = 3;
	public const int REQUEST_STATE_COLUMN_ID = 4;
	public const int REQUEST_ID_COLUMN_ID = 5;
	public const int IRP_ID_COLUMN_ID = 6;
	public const int HANDLE_ID_COLUMN_ID = 7;
	public const int CLIENT_THREAD_ID_COLUMN_ID = 8;
	public const int CLIENT_PROCESS_ID_COLUMN_ID = 9;
	public const int HANDLE_CONTEXT_ADDRESS_COLUMN_ID = 10;
	/// <summary>
	/// Last ordinal, so 11 is the column count. The same-named column is 7 in
	/// SysDmFilestreamFileIoHandlesTraits.
	/// </summary>
	public const int FILESTREAM_TRANSACTION_ID_COLUMN_ID = 11;
}

}
