namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for Table Valued Function [sys].[fn_trace_getfilterinfo] in Microsoft SQL Server
	/// </summary>
	public static class SysFnTraceGetfilterinfoTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fn_trace_getfilterinfo]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -99011299;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fn_trace_getfilterinfo";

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
		/// ColumnId column index
		/// </summary>
		public const int COLUMNID_COLUMN_ID = 1;

		/// <summary>
		/// LogicalOperator column index
		/// </summary>
		public const int LOGICAL_OPERATOR_COLUMN_ID = 2;

		/// <summary>
		/// ComparisonOperator column index
		/// </summary>
		public const int COMPARISON_OPERATOR_COLUMN_ID = 3;

		/// <summary>
		/// Value column index
		/// </summary>
		public const int VALUE_COLUMN_ID = 4;
 	}
}
