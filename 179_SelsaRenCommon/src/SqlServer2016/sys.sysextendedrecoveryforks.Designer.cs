namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysextendedrecoveryforks]
	/// </summary>
	public static class SysSysextendedrecoveryforksTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysextendedrecoveryforks]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 81;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysextendedrecoveryforks";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int DBID_COLUMN_ID = 1;
		public const int FORKID_COLUMN_ID = 2;
		public const int FORKLSN_COLUMN_ID = 3;
	}
}
