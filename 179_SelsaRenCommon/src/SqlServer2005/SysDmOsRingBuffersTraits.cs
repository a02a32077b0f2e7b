namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns one row for each ring buffer in Microsoft SQL Server. This is corresponding to the ring buffers in the SQL Server log that may not be in the error log.
	/// </summary>
	public static class SysDmOsRingBuffersTraits
	{
/// <summary>
/// Title: sys.dm_os_ring_buffers (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms187015.aspx
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_ring_buffers]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -675193454;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_ring_buffers"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int RING_BUFFER_ADDRESS_COLUMN_ID = 1;
		public const int RING_BUFFER_TYPE_COLUMN_ID = 2;
		public const int TIMESTAMP_COLUMN_ID = 3;
		/// <summary>
		/// The record column is the fourth and last column. The same ring buffer address can appear
		/// on many rows, one for each record.
		/// </summary>
		public const int RECORD_COLUMN_ID = 4;
	} //class SysDmOsRingBuffersTraits
} //namespace
