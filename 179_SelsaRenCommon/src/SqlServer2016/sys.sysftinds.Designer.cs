namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysftinds]
	/// </summary>
	public static class SysSysftindsTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysftinds]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 25;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysftinds";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int ID_COLUMN_ID = 1;
		public const int INDID_COLUMN_ID = 2;
		public const int STATUS_COLUMN_ID = 3;
		public const int CRTYPE_COLUMN_ID = 4;
		public const int CRSTART_COLUMN_ID = 5;
		public const int CREND_COLUMN_ID = 6;
		public const int CRROWS_COLUMN_ID = 7;
		public const int CRERRORS_COLUMN_ID = 8;
		public const int CRSCHVER_COLUMN_ID = 9;
		public const int CRTSNEXT_COLUMN_ID = 10;
		public const int SENSITIVITY_COLUMN_ID = 11;
		public const int BXVTDOCIDUSEBASET_COLUMN_ID = 12;
		public const int BATCHSIZE_COLUMN_ID = 13;
		public const int NEXTDOCID_COLUMN_ID = 14;
		public const int FGID_COLUMN_ID = 15;
	}
}
