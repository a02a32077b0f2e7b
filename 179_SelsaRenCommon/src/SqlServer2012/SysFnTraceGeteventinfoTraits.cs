/*
 * Names [sys].[fn_trace_geteventinfo], TYPE 'TF', and numbers its two result columns as constants:
 * EVENTID_COLUMN_ID is 1 and COLUMNID_COLUMN_ID is 2. COLUMNID_COLUMN_ID is itself a position in
 * the result, not a value read from the rows.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysFnTraceGeteventinfoTraits 
	{
		public const string FULL_NAME = "[sys].[fn_trace_geteventinfo]";
		public const int ID = -81646787;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_trace_geteventinfo";
		public const string TYPE = "TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int EVENTID_COLUMN_ID = 1;
		public const int COLUMNID_COLUMN_ID = 2;
	}
}
