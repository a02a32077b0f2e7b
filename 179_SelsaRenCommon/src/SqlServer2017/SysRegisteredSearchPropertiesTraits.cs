/*
 * Holds compile-time constants for the sys.registered_search_properties view: name parts, type
 * code, four false kind flags and column ordinals 1 through 6.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysRegisteredSearchPropertiesTraits
	{
		public const string FULL_NAME = "[sys].[registered_search_properties]";
		public const int ID = -514;
		public const string SCHEMA = "sys";
		public const string NAME = "registered_search_properties";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		/// <summary>
		/// Ordinal 1 here and also ordinal 1 in SysRegisteredSearchPropertyListsTraits.
		/// </summary>
		public const int PROPERTY_LIST_ID_COLUMN_ID = 1;
		public const int PROPERTY_ID_COLUMN_ID = 2;
		public const int PROPERTY_NAME_COLUMN_ID = 3;
		public const int PROPERTY_SET_GUID_COLUMN_ID = 4;
		public const int PROPERTY_INT_ID_COLUMN_ID = 5;
		public const int PROPERTY_DESCRIPTION_COLUMN_ID = 6;
	}
}
