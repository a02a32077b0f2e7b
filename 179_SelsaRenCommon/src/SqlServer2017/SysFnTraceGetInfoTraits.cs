namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for Table Valued Function [sys].[fn_trace_getinfo] in Microsoft SQL Server
	/// </summary>
	public static class SysFnTraceGetinfoTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fn_trace_getinfo]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -905021835;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fn_trace_getinfo";

		 /// <summary>
		 /// Database object type
		 /// </summary>
		public const string TYPE = "TF";

		/// <summary>
		/// Is system table
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is a table
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is fake table
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is Table Valued Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// TraceID column index
		/// </summary>
		public const int TRACEID_COLUMN_ID = 1;

		/// <summary>
		/// Property column index
		/// </summary>
		public const int PROPERTY_COLUMN_ID = 2;

		/// <summary>
		/// Value column index
		/// </summary>
		public const int VALUE_COLUMN_ID = 3;
 	}
}
