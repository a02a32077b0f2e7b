/*
 * Constants that name the view [sys].[dm_broker_activated_tasks], mark it as a view with all four
 * IS_* flags false, and number its five columns from 1.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmBrokerActivatedTasksTraits
	{
		public const string FULL_NAME = "[sys].[dm_broker_activated_tasks]";
		public const int ID = -273579653;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_broker_activated_tasks";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// SPID is first; DATABASE_ID is at position 2 here, not 1 as in several sibling views.
		/// </summary>
		public const int SPID_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int QUEUE_ID_COLUMN_ID = 3;
		public const int PROCEDURE_NAME_COLUMN_ID = 4;
		public const int EXECUTE_AS_COLUMN_ID = 5;
	}
}
