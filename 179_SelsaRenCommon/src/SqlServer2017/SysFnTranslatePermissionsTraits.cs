namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for Table Valued Function [sys].[fn_translate_permissions] in Microsoft SQL Server
	/// </summary>
	public static class SysFnTranslatePermissionsTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fn_translate_permissions]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -795025293;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fn_translate_permissions";

		 /// <summary>
		 /// Database object type
		 /// </summary>
		public const string TYPE = "IF";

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
		/// permission_name column index
		/// </summary>
		public const int PERMISSION_NAME_COLUMN_ID = 1;

		/// <summary>
		/// type column index
		/// </summary>
		public const int TYPE_COLUMN_ID = 2;
 	}
}
