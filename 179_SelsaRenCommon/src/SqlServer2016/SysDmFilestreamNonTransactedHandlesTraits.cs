/*
 * Holds compile-time constants describing the SQL Server view
 * sys.dm_filestream_non_transacted_handles. They cover the bracket-quoted name, an integer ID,
 * schema and name, type code V, four false flags and 32 gapless 1-based column ordinals. As const
 * members, these values are copied into callers at build time.
 */
namespace SelsaRen.Common.SqlServer2016
{

public static class SysDmFilestreamNonTransactedHandlesTraits
{
	public const string FULL_NAME = "[sys].[dm_filestream_non_transacted_handles]";
	public const int ID = -708092877;
	public const string SCHEMA = "sys";
	public const string NAME = "dm_filestream_non_transacted_handles";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;
	/// <summary>
	/// Ordinals begin at 1 and end at 32, which is also the column count.
	/// </summary>
	public const int DATABASE_ID_COLUMN_ID = 1;
	public const int OBJECT_ID_COLUMN_ID = 2;
	public const int HANDLE_ID_COLUMN_ID = 3;
	/// <summary>
	/// Several values come as a code and a _DESC pair on adjacent ordinals: file object type at 4
	/// and 5, state at 9 and 10, and current work item type at 11 and 12.
	/// </summary>
	public const int FILE_OBJECT_TYPE_COLUMN_ID = 4;
	public const int FILE_OBJECT_TYPE_DESC_COLUMN_ID = 5;
	public const int CORRELATION_PROCESS_ID_COLUMN_ID = 6;
	public const int CORRELATION_THREAD_ID_COLUMN_ID = 7;
	public const int FILE_CONTEXT_COLUMN_ID = 8;
	public const int STATE_COLUMN_ID = 9;
	public const int STATE_DESC_COLUMN_ID = 10;
	public const int CURRENT_WORKITEM_TYPE_COLUMN_ID = 11;
	public const int CURRENT_WORKITEM_TYPE_DESC_COLUMN_ID = 12;
	public const int FCB_ID_COLUMN_ID = 13;
	public const int ITEM_ID_COLUMN_ID = 14;
	public const int IS_DIRECTORY_COLUMN_ID = 15;
	public const int ITEM_NAME_COLUMN_ID = 16;
	public const int OPENED_FILE_NAME_COLUMN_ID = 17;
	public const int DATABASE_DIRECTORY_NAME_COLUMN_ID = 18;
	public const int TABLE_DIRECTORY_NAME_COLUMN_ID = 19;
	public const int REMAINING_FILE_NAME_COLUMN_ID = 20;
	public const int OPEN_TIME_COLUMN_ID = 21;
	public const int FLAGS_COLUMN_ID = 22;
	public const int LOGIN_ID_COLUMN_ID = 23;
	public const int LOGIN_NAME_COLUMN_ID = 24;
	public const int LOGIN_SID_COLUMN_ID = 25;
	/// <summary>
	/// Access flags 26 to 28 and share flags 29 to 31 follow the same READ, WRITE, DELETE order, so
	/// each share ordinal is its access ordinal plus 3.
	/// </summary>
	public const int READ_ACCESS_COLUMN_ID = 26;
	public const int WRITE_ACCESS_COLUMN_ID = 27;
	public const int DELETE_ACCESS_COLUMN_ID = 28;
	public const int SHARE_READ_COLUMN_ID = 29;
	public const int SHARE_WRITE_COLUMN_ID = 30;
	public const int SHARE_DELETE_COLUMN_ID = 31;
	public const int CREATE_DISPOSITION_COLUMN_ID = 32;
}

}
