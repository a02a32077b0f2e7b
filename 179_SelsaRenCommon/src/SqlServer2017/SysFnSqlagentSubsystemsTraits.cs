/*
 * Compile-time metadata for [sys].[fn_sqlagent_subsystems]: name parts, numeric ID, TF type code,
 * four false flags and ordinals 1 to 9 for its result columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnSqlagentSubsystemsTraits
	{
		public const string FULL_NAME = "[sys].[fn_sqlagent_subsystems]";
		public const int ID = -91301071;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_sqlagent_subsystems";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int SUBSYSTEM_ID_COLUMN_ID = 1;
		public const int SUBSYSTEM_COLUMN_ID = 2;
		/// <summary>
		/// DESCRIPTION_ID is ordinal 3. It is a different constant from the DESCRIPTION_COLUMN_ID
		/// declared in the jobs and collations traits.
		/// </summary>
		public const int DESCRIPTION_ID_COLUMN_ID = 3;
		public const int SUBSYSTEM_DLL_COLUMN_ID = 4;
		public const int AGENT_EXE_COLUMN_ID = 5;
		public const int START_ENTRY_POINT_COLUMN_ID = 6;
		public const int EVENT_ENTRY_POINT_COLUMN_ID = 7;
		public const int STOP_ENTRY_POINT_COLUMN_ID = 8;
		public const int MAX_WORKER_THREADS_COLUMN_ID = 9;
		#endregion
	}
	#endregion
}
