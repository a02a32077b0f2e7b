/*
 * Constants for the view [sys].[system_internals_partition_columns]: TYPE "V", ID -487, every flag
 * false, and 28 column ordinals numbered 1 to 28.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSystemInternalsPartitionColumnsTraits
	{
		public const string FULL_NAME = "[sys].[system_internals_partition_columns]";
		public const int ID = -487;
		public const string SCHEMA = "sys";
		public const string NAME = "system_internals_partition_columns";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int PARTITION_ID_COLUMN_ID = 1;
		/// <summary>
		/// PARTITION_COLUMN_ID_COLUMN_ID is 2, the position of the column named
		/// partition_column_id, not an ID value; likewise PARTITION_COLUMN_GUID_COLUMN_ID is the
		/// ordinal 25.
		/// </summary>
		public const int PARTITION_COLUMN_ID_COLUMN_ID = 2;
		public const int MODIFIED_COUNT_COLUMN_ID = 3;
		public const int MAX_INROW_LENGTH_COLUMN_ID = 4;
		public const int IS_REPLICATED_COLUMN_ID = 5;
		public const int IS_LOGGED_FOR_REPLICATION_COLUMN_ID = 6;
		public const int IS_DROPPED_COLUMN_ID = 7;
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 8;
		public const int MAX_LENGTH_COLUMN_ID = 9;
		public const int PRECISION_COLUMN_ID = 10;
		public const int SCALE_COLUMN_ID = 11;
		public const int COLLATION_NAME_COLUMN_ID = 12;
		public const int IS_FILESTREAM_COLUMN_ID = 13;
		public const int KEY_ORDINAL_COLUMN_ID = 14;
		public const int IS_NULLABLE_COLUMN_ID = 15;
		public const int IS_DESCENDING_KEY_COLUMN_ID = 16;
		public const int IS_UNIQUEIFIER_COLUMN_ID = 17;
		/// <summary>
		/// Leaf and internal variants alternate in pairs: offsets at 18 and 19, bit positions at 20
		/// and 21, null bits at 22 and 23, each leaf entry first.
		/// </summary>
		public const int LEAF_OFFSET_COLUMN_ID = 18;
		public const int INTERNAL_OFFSET_COLUMN_ID = 19;
		public const int LEAF_BIT_POSITION_COLUMN_ID = 20;
		public const int INTERNAL_BIT_POSITION_COLUMN_ID = 21;
		public const int LEAF_NULL_BIT_COLUMN_ID = 22;
		public const int INTERNAL_NULL_BIT_COLUMN_ID = 23;
		public const int IS_ANTI_MATTER_COLUMN_ID = 24;
		public const int PARTITION_COLUMN_GUID_COLUMN_ID = 25;
		public const int IS_SPARSE_COLUMN_ID = 26;
		/// <summary>
		/// HAS_DEFAULT and DEFAULT_VALUE close the list at 27 and 28; a column added after them
		/// would take 29.
		/// </summary>
		public const int HAS_DEFAULT_COLUMN_ID = 27;
		public const int DEFAULT_VALUE_COLUMN_ID = 28;
	}
}
