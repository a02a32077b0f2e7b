namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysftsemanticsdb]
	/// </summary>
	public static class SysSysftsemanticsdbTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysftsemanticsdb]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 84;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysftsemanticsdb";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int REGISTER_DATE_COLUMN_ID = 2;
		public const int REGISTERED_BY_COLUMN_ID = 3;
		public const int VERSION_COLUMN_ID = 4;
		public const int FILEGUID_COLUMN_ID = 5;
	}
}
