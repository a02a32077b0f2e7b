namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysmatrixageforget]
	/// </summary>
	public static class SysSysmatrixageforgetTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysmatrixageforget]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 83;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysmatrixageforget";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int USAGE_COLUMN_ID = 1;
		public const int BRICK_ID_COLUMN_ID = 2;
		public const int DATABASE_ID_COLUMN_ID = 3;
		public const int RECOVERY_UNIT_ID_COLUMN_ID = 4;
		public const int PERSISTED_AGE_COLUMN_ID = 5;
		public const int MIN_XACT_BEGIN_AGE_COLUMN_ID = 6;
		public const int OFFLINE_AGE_COLUMN_ID = 7;
	}
}
