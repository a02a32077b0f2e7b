/*
 * Holds catalog constants for the view [sys].[dm_xtp_gc_queue_stats]: quoted name, object id,
 * schema, name, view type code, four false kind flags, and the 1-based positions of its 6 columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmXtpGcQueueStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_xtp_gc_queue_stats]";
		public const int ID = -32939601;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xtp_gc_queue_stats";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int QUEUE_ID_COLUMN_ID = 1;
		/// <summary>
		/// Enqueue and dequeue totals sit at 2 and 3, and the current and maximum depth at 4 and 5.
		/// </summary>
		public const int TOTAL_ENQUEUES_COLUMN_ID = 2;
		public const int TOTAL_DEQUEUES_COLUMN_ID = 3;
		public const int CURRENT_QUEUE_DEPTH_COLUMN_ID = 4;
		public const int MAXIMUM_QUEUE_DEPTH_COLUMN_ID = 5;
		public const int LAST_SERVICE_TICKS_COLUMN_ID = 6;
	}
}
