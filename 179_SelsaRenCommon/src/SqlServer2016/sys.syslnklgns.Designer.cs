namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[syslnklgns]
	/// </summary>
	public static class SysSyslnklgnsTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[syslnklgns]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 48;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "syslnklgns";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int SRVID_COLUMN_ID = 1;
		public const int LGNID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		public const int MODATE_COLUMN_ID = 5;
		public const int PWDHASH_COLUMN_ID = 6;
	}
}
