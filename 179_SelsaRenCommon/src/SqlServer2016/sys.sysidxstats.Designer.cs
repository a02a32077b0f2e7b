namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysidxstats]
	/// </summary>
	public static class SysSysidxstatsTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysidxstats]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 54;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysidxstats";
		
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
		public const int NAME_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		public const int INTPROP_COLUMN_ID = 5;
		public const int FILLFACT_COLUMN_ID = 6;
		public const int TYPE_COLUMN_ID = 7;
		public const int TINYPROP_COLUMN_ID = 8;
		public const int DATASPACE_COLUMN_ID = 9;
		public const int LOBDS_COLUMN_ID = 10;
		public const int ROWSET_COLUMN_ID = 11;
	}
}
