/*
 * Constants for [sys].[sysftproperties]: ID 86, type "S", all flags true, and ordinals 1 to 6 for
 * its columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysftpropertiesTraits
	{
		public const string FULL_NAME = "[sys].[sysftproperties]";
		public const int ID = 86;
		public const string SCHEMA = "sys";
		public const string NAME = "sysftproperties";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int PROPERTY_LIST_ID_COLUMN_ID = 1;
		public const int PROPERTY_ID_COLUMN_ID = 2;
		public const int PROPERTY_NAME_COLUMN_ID = 3;
		/// <summary>
		/// GUID_IDENTIFIER and INT_IDENTIFIER are two separate columns at 4 and 5. A zero-based
		/// reader would find them at 3 and 4.
		/// </summary>
		public const int GUID_IDENTIFIER_COLUMN_ID = 4;
		public const int INT_IDENTIFIER_COLUMN_ID = 5;
		public const int STRING_DESCRIPTION_COLUMN_ID = 6;
	}
}
