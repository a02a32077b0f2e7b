namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysfulltextcatalogs]
	/// </summary>
	public static class SysSysfulltextcatalogsTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysfulltextcatalogs]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = -133;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysfulltextcatalogs";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int FTCATID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int STATUS_COLUMN_ID = 3;
		public const int PATH_COLUMN_ID = 4;
	}
}
