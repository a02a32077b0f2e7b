namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[syslanguages]
	/// </summary>
	public static class SysSyslanguagesTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[syslanguages]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = -194;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "syslanguages";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int LANGID_COLUMN_ID = 1;
		public const int DATEFORMAT_COLUMN_ID = 2;
		public const int DATEFIRST_COLUMN_ID = 3;
		public const int UPGRADE_COLUMN_ID = 4;
		public const int NAME_COLUMN_ID = 5;
		public const int ALIAS_COLUMN_ID = 6;
		public const int MONTHS_COLUMN_ID = 7;
		public const int SHORTMONTHS_COLUMN_ID = 8;
		public const int DAYS_COLUMN_ID = 9;
		public const int LCID_COLUMN_ID = 10;
		public const int MSGLANGID_COLUMN_ID = 11;
	}
}
