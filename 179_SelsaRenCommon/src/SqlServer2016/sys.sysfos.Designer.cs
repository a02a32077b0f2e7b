namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysfos]
	/// </summary>
	public static class SysSysfosTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysfos]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 89;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysfos";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int ID_COLUMN_ID = 1;
		public const int TGID_COLUMN_ID = 2;
		public const int LOW_COLUMN_ID = 3;
		public const int HIGH_COLUMN_ID = 4;
		public const int ROWCNT_COLUMN_ID = 5;
		public const int SIZE_COLUMN_ID = 6;
		public const int CSN_COLUMN_ID = 7;
		public const int EPOCH_COLUMN_ID = 8;
		public const int STATUS_COLUMN_ID = 9;
		public const int HISTORY_COLUMN_ID = 10;
		public const int CREATED_COLUMN_ID = 11;
		public const int MODIFIED_COLUMN_ID = 12;
	}
}
