namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for Table Valued Function [sys].[fn_validate_plan_guide] in Microsoft SQL Server
	/// </summary>
	public static class SysFnValidatePlanGuideTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fn_validate_plan_guide]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -494740250;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fn_validate_plan_guide";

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
		/// msgnum column index
		/// </summary>
		public const int MSGNUM_COLUMN_ID = 1;

		/// <summary>
		/// severity column index
		/// </summary>
		public const int SEVERITY_COLUMN_ID = 2;

		/// <summary>
		/// state column index
		/// </summary>
		public const int STATE_COLUMN_ID = 3;

		/// <summary>
		/// message column index
		/// </summary>
		public const int MESSAGE_COLUMN_ID = 4;
 	}
}
