namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysforeignkeys]
	/// </summary>
	public static class SysSysforeignkeysTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysforeignkeys]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = -131;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysforeignkeys";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CONSTID_COLUMN_ID = 1;
		public const int FKEYID_COLUMN_ID = 2;
		public const int RKEYID_COLUMN_ID = 3;
		public const int FKEY_COLUMN_ID = 4;
		public const int RKEY_COLUMN_ID = 5;
		public const int KEYNO_COLUMN_ID = 6;
	}
}
