/*
 * Constants describe sys.dm_xtp_system_memory_consumers: its bracketed and split names, an ID, the
 * type code "V" and flags, plus the positions of its thirteen columns in declaration order.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysDmXtpSystemMemoryConsumersTraits  {
		public const string FULL_NAME = "[sys].[dm_xtp_system_memory_consumers]";
		public const int ID = -477795258;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xtp_system_memory_consumers";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The consumer is identified by ID (1), then by type as a code (2) and a description (3).
		/// </summary>
		public const int MEMORY_CONSUMER_ID_COLUMN_ID = 1;
		public const int MEMORY_CONSUMER_TYPE_COLUMN_ID = 2;
		public const int MEMORY_CONSUMER_TYPE_DESC_COLUMN_ID = 3;
		public const int LOOKASIDE_ID_COLUMN_ID = 4;
		public const int PAGEPOOL_ID_COLUMN_ID = 5;
		/// <summary>
		/// Allocated and used bytes sit side by side at 6 and 7, before the allocation count at 8.
		/// </summary>
		public const int ALLOCATED_BYTES_COLUMN_ID = 6;
		public const int USED_BYTES_COLUMN_ID = 7;
		public const int ALLOCATION_COUNT_COLUMN_ID = 8;
		public const int PARTITION_COUNT_COLUMN_ID = 9;
		public const int SIZECLASS_COUNT_COLUMN_ID = 10;
		/// <summary>
		/// The minimum and maximum size class follow the size class count (10) at 11 and 12; the
		/// consumer address comes last at 13.
		/// </summary>
		public const int MIN_SIZECLASS_COLUMN_ID = 11;
		public const int MAX_SIZECLASS_COLUMN_ID = 12;
		public const int MEMORY_CONSUMER_ADDRESS_COLUMN_ID = 13;
	}
}
