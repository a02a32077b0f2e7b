namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysmatrixages]
	/// </summary>
	public static class SysSysmatrixagesTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysmatrixages]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 16;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysmatrixages";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int AGE_COLUMN_ID = 1;
		public const int AGE_ROW_NUMBER_COLUMN_ID = 2;
		public const int AGE_ISSUE_TIME_COLUMN_ID = 3;
		public const int AGE_CONTENT_VERSION_COLUMN_ID = 4;
		public const int AGE_CONTENTS_COLUMN_ID = 5;
	}
}
