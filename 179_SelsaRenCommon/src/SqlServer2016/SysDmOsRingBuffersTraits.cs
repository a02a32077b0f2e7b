/*
 * Constant metadata for the SQL Server system view [sys].[dm_os_ring_buffers]: its name parts,
 * identifier, type code, kind flags and the 1-based positions of its four columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
  
    public static class SysDmOsRingBuffersTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_ring_buffers]";
		public const int ID = -675193454;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_os_ring_buffers";

		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// There are four positions, 1 to 4, and RECORD is the last.
		/// </summary>
		public const int RING_BUFFER_ADDRESS_COLUMN_ID = 1;
		public const int RING_BUFFER_TYPE_COLUMN_ID = 2;
		public const int TIMESTAMP_COLUMN_ID = 3;
		public const int RECORD_COLUMN_ID = 4;
	}
}
