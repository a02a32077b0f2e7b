/*
 * Describes the sys.service_message_types view with constants for its full name, ID, type code,
 * flags and six 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServiceMessageTypesTraits {
		public const string FULL_NAME = "[sys].[service_message_types]";
		public const int ID = -441;
		public const string SCHEMA = "sys";
		public const string NAME = "service_message_types";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int MESSAGE_TYPE_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		/// <summary>
		/// VALIDATION and its _DESC text sit at adjacent ordinals 4 and 5.
		/// </summary>
		public const int VALIDATION_COLUMN_ID = 4;
		public const int VALIDATION_DESC_COLUMN_ID = 5;
		public const int XML_COLLECTION_ID_COLUMN_ID = 6;
	}
}
