/*
 * Describes the system view [sys].[dm_xtp_gc_queue_stats] as constants: names, object id, type
 * code, four kind flags and six column ordinals numbered 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2016
{
	#region Traits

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
		/// <summary>
		/// QUEUE_ID is ordinal 1; the counters after it follow in declared order, up to
		/// LAST_SERVICE_TICKS at 6.
		/// </summary>
		public const int QUEUE_ID_COLUMN_ID = 1;
		public const int TOTAL_ENQUEUES_COLUMN_ID = 2;
		public const int TOTAL_DEQUEUES_COLUMN_ID = 3;
		public const int CURRENT_QUEUE_DEPTH_COLUMN_ID = 4;
		public const int MAXIMUM_QUEUE_DEPTH_COLUMN_ID = 5;
		public const int LAST_SERVICE_TICKS_COLUMN_ID = 6;
	}
	#endregion
}
