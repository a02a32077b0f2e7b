/*
 * Holds compile-time constants for the sys.registered_search_property_lists view: name parts, type
 * code, four false kind flags and column ordinals 1 through 5.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysRegisteredSearchPropertyListsTraits
	{
		public const string FULL_NAME = "[sys].[registered_search_property_lists]";
		public const int ID = -513;
		public const string SCHEMA = "sys";
		public const string NAME = "registered_search_property_lists";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		public const int PROPERTY_LIST_ID_COLUMN_ID = 1;
		/// <summary>
		/// NAME_COLUMN_ID is ordinal 2 and is unrelated to the NAME constant above.
		/// </summary>
		public const int NAME_COLUMN_ID = 2;
		public const int CREATE_DATE_COLUMN_ID = 3;
		public const int MODIFY_DATE_COLUMN_ID = 4;
		public const int PRINCIPAL_ID_COLUMN_ID = 5;
	}
}
