namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysiscols]
	/// </summary>
	public static class SysSysiscolsTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysiscols]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 55;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysiscols";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int IDMAJOR_COLUMN_ID = 1;
		public const int IDMINOR_COLUMN_ID = 2;
		public const int SUBID_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		public const int INTPROP_COLUMN_ID = 5;
		public const int TINYPROP1_COLUMN_ID = 6;
		public const int TINYPROP2_COLUMN_ID = 7;
		public const int TINYPROP3_COLUMN_ID = 8;
		public const int TINYPROP4_COLUMN_ID = 9;
	}
}
