namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysdesend]
	/// </summary>
	public static class SysSysdesendTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysdesend]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 72;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysdesend";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int HANDLE_COLUMN_ID = 1;
		public const int DIAGID_COLUMN_ID = 2;
		public const int INITIATOR_COLUMN_ID = 3;
		public const int SENDSEQ_COLUMN_ID = 4;
		public const int SENDXACT_COLUMN_ID = 5;
	}
}
