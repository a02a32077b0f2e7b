namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysfoqueues]
	/// </summary>
	public static class SysSysfoqueuesTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysfoqueues]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 79;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysfoqueues";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int ID_COLUMN_ID = 1;
		public const int LSN_COLUMN_ID = 2;
		public const int EPOCH_COLUMN_ID = 3;
		public const int CSN_COLUMN_ID = 4;
		public const int CREATED_COLUMN_ID = 5;
	}
}
