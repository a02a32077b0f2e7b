/*
 * Describes the sys.dm_cdc_errors view by name, id and type code, and assigns ids 1 to 10 to its
 * columns in declaration order.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmCdcErrorsTraits
	{
		public const string FULL_NAME = "[sys].[dm_cdc_errors]";
		public const int ID = -425657552;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_cdc_errors";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// SESSION_ID_COLUMN_ID is 1 both here and in the log scan sessions traits, but
		/// START_LSN_COLUMN_ID is 8 here and 7 there, so a shared column name does not mean a
		/// shared id.
		/// </summary>
		public const int SESSION_ID_COLUMN_ID = 1;
		public const int PHASE_NUMBER_COLUMN_ID = 2;
		public const int ENTRY_TIME_COLUMN_ID = 3;
		public const int ERROR_NUMBER_COLUMN_ID = 4;
		public const int ERROR_SEVERITY_COLUMN_ID = 5;
		public const int ERROR_STATE_COLUMN_ID = 6;
		public const int ERROR_MESSAGE_COLUMN_ID = 7;
		public const int START_LSN_COLUMN_ID = 8;
		public const int BEGIN_LSN_COLUMN_ID = 9;
		public const int SEQUENCE_VALUE_COLUMN_ID = 10;
	}
}
