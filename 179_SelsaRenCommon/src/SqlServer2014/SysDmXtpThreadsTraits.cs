/*
 * Names the sys.dm_xtp_threads view as constants and numbers its five columns from 1, alongside
 * the type code "V" and four false flags.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysDmXtpThreadsTraits  {
		public const string FULL_NAME = "[sys].[dm_xtp_threads]";
		public const int ID = -575913176;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xtp_threads";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int THREAD_ADDRESS_COLUMN_ID = 1;
		/// <summary>
		/// The thread type appears as a code (2) followed by its description (3); retired row and
		/// transaction counts follow at 4 and 5.
		/// </summary>
		public const int THREAD_TYPE_COLUMN_ID = 2;
		public const int THREAD_TYPE_DESC_COLUMN_ID = 3;
		public const int RETIRED_ROW_COUNT_COLUMN_ID = 4;
		public const int RETIRED_TRANSACTION_COUNT_COLUMN_ID = 5;
	}
}
