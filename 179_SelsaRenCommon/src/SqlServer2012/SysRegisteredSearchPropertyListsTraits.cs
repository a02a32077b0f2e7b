/*
 * Lists constants for the [sys].[registered_search_property_lists] view: its identity values, type
 * code "V", four false flags, and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[registered_search_property_lists] view. 
	/// </summary>
	public static class SysRegisteredSearchPropertyListsTraits {

		public const string FULL_NAME = "[sys].[registered_search_property_lists]";
		public const int ID = -513;

		public const string SCHEMA = "sys";
		public const string NAME = "registered_search_property_lists";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The ordinals run 1 to 5 without gaps, and PRINCIPAL_ID comes last at 5.
		/// </summary>
		public const int PROPERTY_LIST_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int CREATE_DATE_COLUMN_ID = 3;
		public const int MODIFY_DATE_COLUMN_ID = 4;
		public const int PRINCIPAL_ID_COLUMN_ID = 5;
	}
}
