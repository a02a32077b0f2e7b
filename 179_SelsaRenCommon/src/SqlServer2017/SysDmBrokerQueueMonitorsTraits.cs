/*
 * Constants naming the sys.dm_broker_queue_monitors view and numbering its six columns from 1.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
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
		/// <summary>
		/// DATABASE_ID is the first column here, with id 1, while the activated-tasks traits place
		/// it at 2; each class's constant applies only to its own object.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int QUEUE_ID_COLUMN_ID = 2;
		public const int STATE_COLUMN_ID = 3;
		public const int LAST_EMPTY_ROWSET_TIME_COLUMN_ID = 4;
		public const int LAST_ACTIVATED_TIME_COLUMN_ID = 5;
		public const int TASKS_WAITING_COLUMN_ID = 6;
	}
}
