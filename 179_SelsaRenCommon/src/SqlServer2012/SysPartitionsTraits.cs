/*
 * Keeps constants for the [sys].[partitions] view: its bracketed and split names, ID, type code
 * "V", four false flags, and nine column ordinals. Each is const and is copied into the code that
 * uses it.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[partitions] view. 
	/// </summary>
	public static class SysPartitionsTraits {

		public const string FULL_NAME = "[sys].[partitions]";
		public const int ID = -399;

		public const string SCHEMA = "sys";
		public const string NAME = "partitions";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The ordinals are contiguous from 1 to 9. ROWS is 6 and DATA_COMPRESSION_DESC is the last
		/// column.
		/// </summary>
		public const int PARTITION_ID_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int PARTITION_NUMBER_COLUMN_ID = 4;
		public const int HOBT_ID_COLUMN_ID = 5;
		public const int ROWS_COLUMN_ID = 6;
		public const int FILESTREAM_FILEGROUP_ID_COLUMN_ID = 7;
		public const int DATA_COMPRESSION_COLUMN_ID = 8;
		public const int DATA_COMPRESSION_DESC_COLUMN_ID = 9;
	}
}
