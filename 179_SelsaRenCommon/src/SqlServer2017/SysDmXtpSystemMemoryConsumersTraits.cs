/*
 * Holds catalog constants for the view [sys].[dm_xtp_system_memory_consumers]: quoted name, object
 * id, schema, name, view type code, four false kind flags, and the 1-based positions of its 13
 * columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmXtpSystemMemoryConsumersTraits
	{
		public const string FULL_NAME = "[sys].[dm_xtp_system_memory_consumers]";
		public const int ID = -477795258;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xtp_system_memory_consumers";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int MEMORY_CONSUMER_ID_COLUMN_ID = 1;
		public const int MEMORY_CONSUMER_TYPE_COLUMN_ID = 2;
		public const int MEMORY_CONSUMER_TYPE_DESC_COLUMN_ID = 3;
		public const int MEMORY_CONSUMER_DESC_COLUMN_ID = 4;
		public const int LOOKASIDE_ID_COLUMN_ID = 5;
		/// <summary>
		/// Allocated bytes at 6 and used bytes at 7 are kept as separate columns.
		/// </summary>
		public const int ALLOCATED_BYTES_COLUMN_ID = 6;
		public const int USED_BYTES_COLUMN_ID = 7;
		public const int ALLOCATION_COUNT_COLUMN_ID = 8;
		public const int PARTITION_COUNT_COLUMN_ID = 9;
		public const int SIZECLASS_COUNT_COLUMN_ID = 10;
		/// <summary>
		/// Minimum and maximum size class sit at 11 and 12, right after the size-class count at 10.
		/// </summary>
		public const int MIN_SIZECLASS_COLUMN_ID = 11;
		public const int MAX_SIZECLASS_COLUMN_ID = 12;
		public const int MEMORY_CONSUMER_ADDRESS_COLUMN_ID = 13;
	}
}
