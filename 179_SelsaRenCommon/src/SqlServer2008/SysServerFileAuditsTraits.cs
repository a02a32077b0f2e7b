/*
 * Constants for the sys.server_file_audits view: bracketed full name, ID, type code, flags and
 * seventeen column ordinals.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServerFileAuditsTraits {
		/// <summary>
		/// Keep this equal to "[" + SCHEMA + "].[" + NAME + "]"; nothing here derives one value
		/// from the others.
		/// </summary>
		public const string FULL_NAME = "[sys].[server_file_audits]";
		public const int ID = -259;
		public const string SCHEMA = "sys";
		public const string NAME = "server_file_audits";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 12 have the same names and values as in SysServerAuditsTraits. Ordinals 13
		/// to 17 add the file size, rollover, disk reserve, log path and log name columns.
		/// </summary>
		public const int AUDIT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int AUDIT_GUID_COLUMN_ID = 3;
		public const int CREATE_DATE_COLUMN_ID = 4;
		public const int MODIFY_DATE_COLUMN_ID = 5;
		public const int PRINCIPAL_ID_COLUMN_ID = 6;
		public const int TYPE_COLUMN_ID = 7;
		public const int TYPE_DESC_COLUMN_ID = 8;
		public const int ON_FAILURE_COLUMN_ID = 9;
		public const int ON_FAILURE_DESC_COLUMN_ID = 10;
		public const int IS_STATE_ENABLED_COLUMN_ID = 11;
		public const int QUEUE_DELAY_COLUMN_ID = 12;
		public const int MAX_FILE_SIZE_COLUMN_ID = 13;
		public const int MAX_ROLLOVER_FILES_COLUMN_ID = 14;
		public const int RESERVE_DISK_SPACE_COLUMN_ID = 15;
		public const int LOG_FILE_PATH_COLUMN_ID = 16;
		public const int LOG_FILE_NAME_COLUMN_ID = 17;
	}
}
