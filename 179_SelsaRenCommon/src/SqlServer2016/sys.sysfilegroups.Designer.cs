namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysfilegroups]
	/// </summary>
	public static class SysSysfilegroupsTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysfilegroups]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = -142;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysfilegroups";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int GROUPID_COLUMN_ID = 1;
		public const int ALLOCPOLICY_COLUMN_ID = 2;
		public const int STATUS_COLUMN_ID = 3;
		public const int GROUPNAME_COLUMN_ID = 4;
	}
}
