/*
 * Compile-time metadata for [sys].[fn_MSxe_read_event_stream], an IF function, with ordinals for
 * its two result columns: TYPE at 1 and DATA at 2. Callers get these const values copied in when
 * they compile.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnMSxeReadEventStreamTraits
	{
		public const string FULL_NAME = "[sys].[fn_MSxe_read_event_stream]";
		public const int ID = -966223978;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_MSxe_read_event_stream";
		public const string TYPE = @"IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int TYPE_COLUMN_ID = 1;
		public const int DATA_COLUMN_ID = 2;
		#endregion
	}
	#endregion
}
