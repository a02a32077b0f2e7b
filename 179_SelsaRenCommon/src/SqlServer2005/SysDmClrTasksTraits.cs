/*
 * Provides constant metadata for the sys.dm_clr_tasks view, including ordinals 1 to 8 for its
 * columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDmClrTasks object.
	/// </summary>
	public static class SysDmClrTasksTraits
	{
		public const string FULL_NAME = "[sys].[dm_clr_tasks]";
		public const int ID = -367613366;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_clr_tasks";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		/// <summary>
		/// Two address columns lead, TASK_ADDRESS at 1 and SOS_TASK_ADDRESS at 2. APPDOMAIN_ADDRESS
		/// therefore falls to 3 here, not the 1 it has in SysDmClrAppdomainsTraits.
		/// </summary>
		public const int TASK_ADDRESS_COLUMN_ID = 1;
		public const int SOS_TASK_ADDRESS_COLUMN_ID = 2;
		public const int APPDOMAIN_ADDRESS_COLUMN_ID = 3;
		public const int STATE_COLUMN_ID = 4;
		public const int ABORT_STATE_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int AFFINITY_COUNT_COLUMN_ID = 7;
		public const int FORCED_YIELD_COUNT_COLUMN_ID = 8;
		#endregion Column trait constants
	}
}
