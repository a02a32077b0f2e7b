/*
 * Compile-time metadata for [sys].[fn_trace_geteventinfo], a TF function with two result columns:
 * EVENTID at ordinal 1 and COLUMNID at ordinal 2. All values are consts, fixed into callers at
 * build time.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnTraceGeteventinfoTraits
	{
		public const string FULL_NAME = "[sys].[fn_trace_geteventinfo]";
		public const int ID = -81646787;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_trace_geteventinfo";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int EVENTID_COLUMN_ID = 1;
		public const int COLUMNID_COLUMN_ID = 2;
		#endregion
	}
	#endregion
}
