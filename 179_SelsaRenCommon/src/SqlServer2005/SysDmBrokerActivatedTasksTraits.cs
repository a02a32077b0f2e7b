/*
 * Holds constant metadata for the sys.dm_broker_activated_tasks view and numbers its five columns
 * 1 to 5.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDmBrokerActivatedTasks object.
	/// </summary>
	public static class SysDmBrokerActivatedTasksTraits
	{
		public const string FULL_NAME = "[sys].[dm_broker_activated_tasks]";
		/// <summary>
		/// The ID is only a stored constant, and nothing in the class checks or computes it.
		/// </summary>
		public const int ID = -273579653;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_broker_activated_tasks";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		public const int SPID_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int QUEUE_ID_COLUMN_ID = 3;
		public const int PROCEDURE_NAME_COLUMN_ID = 4;
		public const int EXECUTE_AS_COLUMN_ID = 5;
		#endregion Column trait constants
	}
}
