namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for Table Valued Function [sys].[fn_virtualservernodes] in Microsoft SQL Server
	/// </summary>
	public static class SysFnVirtualservernodesTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fn_virtualservernodes]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -947370682;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fn_virtualservernodes";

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
		/// NodeName column index
		/// </summary>
		public const int NODENAME_COLUMN_ID = 1;

		/// <summary>
		/// Status column index
		/// </summary>
		public const int STATUS_COLUMN_ID = 2;

		/// <summary>
		/// StatusDescription column index
		/// </summary>
		public const int STATUS_DESCRIPTION_COLUMN_ID = 3;

		/// <summary>
		/// IsCurrentOwner column index
		/// </summary>
		public const int IS_CURRENT_OWNER_COLUMN_ID = 4;
 	}
}
