namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysfiles1]
	/// </summary>
	public static class SysSysfiles1Traits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysfiles1]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 8;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysfiles1";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int STATUS_COLUMN_ID = 1;
		public const int FILEID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int FILENAME_COLUMN_ID = 4;
	}
}
