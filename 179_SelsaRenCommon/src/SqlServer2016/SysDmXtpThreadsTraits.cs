/*
 * Describes the system view [sys].[dm_xtp_threads] as constants: its names, object id, type code,
 * kind flags and five column ordinals numbered 1 to 5.
 */
namespace SelsaRen.Common.SqlServer2016
{
	#region Traits

	public static class SysDmXtpThreadsTraits
	{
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
		public const int THREAD_TYPE_COLUMN_ID = 2;
		/// <summary>
		/// THREAD_TYPE at 2 and THREAD_TYPE_DESC at 3 are neighbouring ordinals.
		/// </summary>
		public const int THREAD_TYPE_DESC_COLUMN_ID = 3;
		public const int RETIRED_ROW_COUNT_COLUMN_ID = 4;
		public const int RETIRED_TRANSACTION_COUNT_COLUMN_ID = 5;
	}
	#endregion
}
