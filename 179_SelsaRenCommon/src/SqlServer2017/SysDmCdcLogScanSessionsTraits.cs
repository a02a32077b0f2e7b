/*
 * Constants for the sys.dm_cdc_log_scan_sessions view: full name, id, schema, name, type code V
 * and four flags, followed by 21 column ids that start at 1 and have no gaps. Callers that read
 * the view by ordinal use these ids, subtracting one for a zero-based reader.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmCdcLogScanSessionsTraits
	{
		public const string FULL_NAME = "[sys].[dm_cdc_log_scan_sessions]";
		public const int ID = -511861742;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_cdc_log_scan_sessions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int SESSION_ID_COLUMN_ID = 1;
		public const int START_TIME_COLUMN_ID = 2;
		public const int END_TIME_COLUMN_ID = 3;
		public const int DURATION_COLUMN_ID = 4;
		public const int SCAN_PHASE_COLUMN_ID = 5;
		public const int ERROR_COUNT_COLUMN_ID = 6;
		/// <summary>
		/// START_LSN, CURRENT_LSN and END_LSN have the consecutive ids 7, 8 and 9, so stepping by
		/// one from START_LSN_COLUMN_ID reaches all three.
		/// </summary>
		public const int START_LSN_COLUMN_ID = 7;
		public const int CURRENT_LSN_COLUMN_ID = 8;
		public const int END_LSN_COLUMN_ID = 9;
		public const int TRAN_COUNT_COLUMN_ID = 10;
		public const int LAST_COMMIT_LSN_COLUMN_ID = 11;
		public const int LAST_COMMIT_TIME_COLUMN_ID = 12;
		public const int LOG_RECORD_COUNT_COLUMN_ID = 13;
		public const int SCHEMA_CHANGE_COUNT_COLUMN_ID = 14;
		public const int COMMAND_COUNT_COLUMN_ID = 15;
		public const int FIRST_BEGIN_CDC_LSN_COLUMN_ID = 16;
		public const int LAST_COMMIT_CDC_LSN_COLUMN_ID = 17;
		public const int LAST_COMMIT_CDC_TIME_COLUMN_ID = 18;
		public const int LATENCY_COLUMN_ID = 19;
		public const int EMPTY_SCAN_COUNT_COLUMN_ID = 20;
		/// <summary>
		/// This is the highest id, 21, and it equals the column count.
		/// </summary>
		public const int FAILED_SESSIONS_COUNT_COLUMN_ID = 21;
	}
}
