namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysindexkeys]
	/// </summary>
	public static class SysSysindexkeysTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysindexkeys]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = -135;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysindexkeys";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int ID_COLUMN_ID = 1;
		public const int INDID_COLUMN_ID = 2;
		public const int COLID_COLUMN_ID = 3;
		public const int KEYNO_COLUMN_ID = 4;
	}
}
