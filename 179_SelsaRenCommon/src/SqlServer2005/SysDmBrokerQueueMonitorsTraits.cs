/*
 * Constant description of the sys.dm_broker_queue_monitors view: its bracketed name, schema, bare
 * name, ID, type "V", four false flags and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDmBrokerQueueMonitors object.
	/// </summary>
	public static class SysDmBrokerQueueMonitorsTraits
	{
		public const string FULL_NAME = "[sys].[dm_broker_queue_monitors]";
		public const int ID = -272834121;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_broker_queue_monitors";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		/// <summary>
		/// DATABASE_ID at 1 and QUEUE_ID at 2 come first, followed by STATE and three time or count
		/// columns up to 6.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int QUEUE_ID_COLUMN_ID = 2;
		public const int STATE_COLUMN_ID = 3;
		public const int LAST_EMPTY_ROWSET_TIME_COLUMN_ID = 4;
		public const int LAST_ACTIVATED_TIME_COLUMN_ID = 5;
		public const int TASKS_WAITING_COLUMN_ID = 6;
		#endregion Column trait constants
	}
}
