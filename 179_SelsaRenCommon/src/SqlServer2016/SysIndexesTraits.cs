/*
 * Constants for the [sys].[indexes] view: its quoted name, ID, type code "V", false table-kind
 * flags, and 19 column ordinals. The first 18 ordinals line up with SysHashIndexesTraits, so
 * FILTER_DEFINITION_COLUMN_ID, for example, is 18 in both.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysIndexesTraits {

		public const string FULL_NAME = "[sys].[indexes]";
 		public const int ID = -397;
 		public const string SCHEMA = "sys";
 		public const string NAME = "indexes";
 		public const string TYPE = "V";
 		public const bool IS_SYSTEM_TABLE = false;
 		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int TYPE_COLUMN_ID = 4;
		public const int TYPE_DESC_COLUMN_ID = 5;
		public const int IS_UNIQUE_COLUMN_ID = 6;
		public const int DATA_SPACE_ID_COLUMN_ID = 7;
		public const int IGNORE_DUP_KEY_COLUMN_ID = 8;
		public const int IS_PRIMARY_KEY_COLUMN_ID = 9;
		public const int IS_UNIQUE_CONSTRAINT_COLUMN_ID = 10;
		public const int FILL_FACTOR_COLUMN_ID = 11;
		public const int IS_PADDED_COLUMN_ID = 12;
		public const int IS_DISABLED_COLUMN_ID = 13;
		public const int IS_HYPOTHETICAL_COLUMN_ID = 14;
		public const int ALLOW_ROW_LOCKS_COLUMN_ID = 15;
		public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 16;
		public const int HAS_FILTER_COLUMN_ID = 17;
		public const int FILTER_DEFINITION_COLUMN_ID = 18;
		/// <summary>
		/// Ordinal 19 is compression_delay here, while the hash index traits use 19 for
		/// bucket_count.
		/// </summary>
		public const int COMPRESSION_DELAY_COLUMN_ID = 19;

    }
}
