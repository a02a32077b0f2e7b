namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[syslogshippers]
	/// </summary>
	public static class SysSyslogshippersTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[syslogshippers]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 39;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "syslogshippers";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int NAME_COLUMN_ID = 1;
		public const int PSRV_COLUMN_ID = 2;
		public const int SSRV_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		public const int ROLESEQUENCE_COLUMN_ID = 5;
		public const int SAFETY_COLUMN_ID = 6;
		public const int SAFETYSEQUENCE_COLUMN_ID = 7;
		public const int LOGSHIPPINGID_COLUMN_ID = 8;
		public const int FAMILYID_COLUMN_ID = 9;
		public const int STATUSSEQUENCE_COLUMN_ID = 10;
		public const int WITNESSSEQUENCE_COLUMN_ID = 11;
	}
}
