namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysfiles]
	/// </summary>
	public static class SysSysfilesTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysfiles]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = -143;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysfiles";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int FILEID_COLUMN_ID = 1;
		public const int GROUPID_COLUMN_ID = 2;
		public const int SIZE_COLUMN_ID = 3;
		public const int MAXSIZE_COLUMN_ID = 4;
		public const int GROWTH_COLUMN_ID = 5;
		public const int STATUS_COLUMN_ID = 6;
		public const int PERF_COLUMN_ID = 7;
		public const int NAME_COLUMN_ID = 8;
		public const int FILENAME_COLUMN_ID = 9;
	}
}
