namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Constants for [sys].[sysftproperties]
	/// </summary>
	public static class SysSysftpropertiesTraits
	{
		/// <summary>
		/// Database qualified object name
		/// </summary>
		public const string FULL_NAME = "[sys].[sysftproperties]";
	
		/// <summary>
		/// Used internally by MS SQL server
		/// </summary>
		public const int ID = 86;
	
		/// <summary>
		/// Schema name
		/// </summary>
		public const string SCHEMA = "sys";
		
		/// <summary>
		/// Object name
		/// </summary>
		public const string NAME = "sysftproperties";
		
		/// <summary>
		/// Object type code
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int PROPERTY_LIST_ID_COLUMN_ID = 1;
		public const int PROPERTY_ID_COLUMN_ID = 2;
		public const int PROPERTY_NAME_COLUMN_ID = 3;
		public const int GUID_IDENTIFIER_COLUMN_ID = 4;
		public const int INT_IDENTIFIER_COLUMN_ID = 5;
		public const int STRING_DESCRIPTION_COLUMN_ID = 6;
	}
}
