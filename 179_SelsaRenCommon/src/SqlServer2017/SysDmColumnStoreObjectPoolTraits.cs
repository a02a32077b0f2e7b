/*
 * Holds the name parts, id and type code of the sys.dm_column_store_object_pool view, along with
 * ids 1 to 11 for its columns, as const fields read by other code.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmColumnStoreObjectPoolTraits
	{
		public const string FULL_NAME = "[sys].[dm_column_store_object_pool]";
		public const int ID = -170786604;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_column_store_object_pool";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The first five ids, DATABASE_ID through COLUMN_ID, run from 1 to 5 and come before
		/// ROW_GROUP_ID at 6; the row group operational stats traits have no database column and
		/// number OBJECT_ID from 1.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int PARTITION_NUMBER_COLUMN_ID = 4;
		public const int COLUMN_ID_COLUMN_ID = 5;
		public const int ROW_GROUP_ID_COLUMN_ID = 6;
		public const int OBJECT_TYPE_COLUMN_ID = 7;
		public const int OBJECT_TYPE_DESC_COLUMN_ID = 8;
		public const int ACCESS_COUNT_COLUMN_ID = 9;
		public const int MEMORY_USED_IN_BYTES_COLUMN_ID = 10;
		public const int OBJECT_LOAD_TIME_COLUMN_ID = 11;
	}
}
