namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysdevices]
	/// </summary>
	public static class SysSysdevicesTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysdevices]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = -203;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysdevices";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int SIZE_COLUMN_ID = 2;
		public const int LOW_COLUMN_ID = 3;
		public const int HIGH_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		public const int CNTRLTYPE_COLUMN_ID = 6;
		public const int PHYNAME_COLUMN_ID = 7;
	}
}
