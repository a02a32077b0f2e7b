namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysfgfrag]
	/// </summary>
	public static class SysSysfgfragTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysfgfrag]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 19;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysfgfrag";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int FGID_COLUMN_ID = 1;
		public const int FGFRAGID_COLUMN_ID = 2;
		public const int DBFRAGID_COLUMN_ID = 3;
		public const int PHFGID_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
	}
}
