/*
 * Constants for the [sys].[identity_columns] view: its quoted name, ID, type code "V", false
 * table-kind flags, and 38 column ordinals. Ordinals 1 to 22 name the same columns as
 * SysMaskedColumnsTraits. From 23 on the two classes diverge: this one has seed, increment and
 * last-value columns where the masked traits have definition and collation columns.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysIdentityColumnsTraits {

		public const string FULL_NAME = "[sys].[identity_columns]";
 		public const int ID = -396;
 		public const string SCHEMA = "sys";
 		public const string NAME = "identity_columns";
 		public const string TYPE = "V";
 		public const bool IS_SYSTEM_TABLE = false;
 		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int COLUMN_ID_COLUMN_ID = 3;
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
		public const int USER_TYPE_ID_COLUMN_ID = 5;
		public const int MAX_LENGTH_COLUMN_ID = 6;
		public const int PRECISION_COLUMN_ID = 7;
		public const int SCALE_COLUMN_ID = 8;
		public const int COLLATION_NAME_COLUMN_ID = 9;
		public const int IS_NULLABLE_COLUMN_ID = 10;
		public const int IS_ANSI_PADDED_COLUMN_ID = 11;
		public const int IS_ROWGUIDCOL_COLUMN_ID = 12;
		public const int IS_IDENTITY_COLUMN_ID = 13;
		public const int IS_FILESTREAM_COLUMN_ID = 14;
		public const int IS_REPLICATED_COLUMN_ID = 15;
		public const int IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 16;
		public const int IS_MERGE_PUBLISHED_COLUMN_ID = 17;
		public const int IS_DTS_REPLICATED_COLUMN_ID = 18;
		public const int IS_XML_DOCUMENT_COLUMN_ID = 19;
		public const int XML_COLLECTION_ID_COLUMN_ID = 20;
		public const int DEFAULT_OBJECT_ID_COLUMN_ID = 21;
		public const int RULE_OBJECT_ID_COLUMN_ID = 22;
		/// <summary>
		/// Ordinals 23 to 26 hold seed, increment, last value and the not-for-replication flag; no
		/// other traits class here lists these columns.
		/// </summary>
		public const int SEED_VALUE_COLUMN_ID = 23;
		public const int INCREMENT_VALUE_COLUMN_ID = 24;
		public const int LAST_VALUE_COLUMN_ID = 25;
		public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 26;
		public const int IS_COMPUTED_COLUMN_ID = 27;
		public const int IS_SPARSE_COLUMN_ID = 28;
		public const int IS_COLUMN_SET_COLUMN_ID = 29;
		public const int GENERATED_ALWAYS_TYPE_COLUMN_ID = 30;
		public const int GENERATED_ALWAYS_TYPE_DESC_COLUMN_ID = 31;
		public const int ENCRYPTION_TYPE_COLUMN_ID = 32;
		public const int ENCRYPTION_TYPE_DESC_COLUMN_ID = 33;
		public const int ENCRYPTION_ALGORITHM_NAME_COLUMN_ID = 34;
		public const int COLUMN_ENCRYPTION_KEY_ID_COLUMN_ID = 35;
		public const int COLUMN_ENCRYPTION_KEY_DATABASE_NAME_COLUMN_ID = 36;
		/// <summary>
		/// IS_HIDDEN and IS_MASKED are 37 and 38 here but 36 and 37 in SysMaskedColumnsTraits, so
		/// the same constant name does not mean the same ordinal across classes.
		/// </summary>
		public const int IS_HIDDEN_COLUMN_ID = 37;
		public const int IS_MASKED_COLUMN_ID = 38;

    }
}
