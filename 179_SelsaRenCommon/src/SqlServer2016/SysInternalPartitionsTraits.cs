/*
 * Constants for the [sys].[internal_partitions] view and its 11 column ordinals, numbered from 1.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysInternalPartitionsTraits {

		public const string FULL_NAME = "[sys].[internal_partitions]";
 		public const int ID = -570;
 		public const string SCHEMA = "sys";
 		public const string NAME = "internal_partitions";
 		public const string TYPE = "V";
 		public const bool IS_SYSTEM_TABLE = false;
 		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// partition_id is ordinal 1 and object_id ordinal 2, the reverse of the views that lead
		/// with object_id.
		/// </summary>
		public const int PARTITION_ID_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int PARTITION_NUMBER_COLUMN_ID = 4;
		public const int HOBT_ID_COLUMN_ID = 5;
		public const int INTERNAL_OBJECT_TYPE_COLUMN_ID = 6;
		public const int INTERNAL_OBJECT_TYPE_DESC_COLUMN_ID = 7;
		/// <summary>
		/// Each *_DESC ordinal directly follows its code column: internal_object_type at 6 then its
		/// description at 7, and data_compression at 10 then 11.
		/// </summary>
		public const int ROW_GROUP_ID_COLUMN_ID = 8;
		public const int ROWS_COLUMN_ID = 9;
		public const int DATA_COMPRESSION_COLUMN_ID = 10;
		public const int DATA_COMPRESSION_DESC_COLUMN_ID = 11;

    }
}
