namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysexttables]
	/// </summary>
	public static class SysSysexttablesTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysexttables]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 37;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysexttables";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int DATA_SOURCE_ID_COLUMN_ID = 2;
		public const int FILE_FORMAT_ID_COLUMN_ID = 3;
		public const int LOCATION_COLUMN_ID = 4;
		public const int REJECT_TYPE_COLUMN_ID = 5;
		public const int REJECT_VALUE_COLUMN_ID = 6;
		public const int REJECT_SAMPLE_VALUE_COLUMN_ID = 7;
		public const int SHARDING_DIST_TYPE_COLUMN_ID = 8;
		public const int SHARDING_COL_ID_COLUMN_ID = 9;
		public const int SOURCE_SCHEMA_NAME_COLUMN_ID = 10;
		public const int SOURCE_TABLE_NAME_COLUMN_ID = 11;
	}
}
