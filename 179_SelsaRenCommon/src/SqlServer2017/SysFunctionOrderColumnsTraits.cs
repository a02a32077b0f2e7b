namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[function_order_columns] in Microsoft SQL Server
	/// </summary>
	public static class SysFunctionOrderColumnsTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[function_order_columns]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -496;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "function_order_columns";

		 /// <summary>
		 /// Database object type
		 /// </summary>
		public const string TYPE = "V";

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
		/// object_id column index
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;

		/// <summary>
		/// order_column_id column index
		/// </summary>
		public const int ORDER_COLUMN_ID_COLUMN_ID = 2;

		/// <summary>
		/// column_id column index
		/// </summary>
		public const int COLUMN_ID_COLUMN_ID = 3;

		/// <summary>
		/// is_descending column index
		/// </summary>
		public const int IS_DESCENDING_COLUMN_ID = 4;
 	}
}
