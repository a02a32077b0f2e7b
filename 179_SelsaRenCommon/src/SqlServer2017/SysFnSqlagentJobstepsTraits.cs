/*
 * Compile-time metadata for [sys].[fn_sqlagent_jobsteps]: name parts, numeric ID, TF type code,
 * four false flags and one-based ordinals for its 25 result columns. The ordinals run 1 to 25 in
 * declaration order, as consts copied into callers at build time.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnSqlagentJobstepsTraits
	{
		public const string FULL_NAME = "[sys].[fn_sqlagent_jobsteps]";
		public const int ID = -474931775;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_sqlagent_jobsteps";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int JOB_ID_COLUMN_ID = 1;
		public const int STEP_ID_COLUMN_ID = 2;
		public const int STEP_NAME_COLUMN_ID = 3;
		public const int SUBSYSTEM_COLUMN_ID = 4;
		public const int COMMAND_COLUMN_ID = 5;
		public const int FLAGS_COLUMN_ID = 6;
		public const int ADDITIONAL_PARAMETERS_COLUMN_ID = 7;
		public const int CMDEXEC_SUCCESS_CODE_COLUMN_ID = 8;
		/// <summary>
		/// The success and failure outcomes each take an ACTION and a STEP_ID ordinal, at 9–10 and
		/// 11–12. Keep these pairs adjacent if columns are inserted, and renumber every later ID.
		/// </summary>
		public const int ON_SUCCESS_ACTION_COLUMN_ID = 9;
		public const int ON_SUCCESS_STEP_ID_COLUMN_ID = 10;
		public const int ON_FAIL_ACTION_COLUMN_ID = 11;
		public const int ON_FAIL_STEP_ID_COLUMN_ID = 12;
		public const int SERVER_COLUMN_ID = 13;
		public const int DATABASE_NAME_COLUMN_ID = 14;
		public const int DATABASE_USER_NAME_COLUMN_ID = 15;
		public const int RETRY_ATTEMPTS_COLUMN_ID = 16;
		public const int RETRY_INTERVAL_COLUMN_ID = 17;
		public const int OS_RUN_PRIORITY_COLUMN_ID = 18;
		public const int OUTPUT_FILE_NAME_COLUMN_ID = 19;
		public const int LAST_RUN_OUTCOME_COLUMN_ID = 20;
		public const int LAST_RUN_DURATION_COLUMN_ID = 21;
		public const int LAST_RUN_RETRIES_COLUMN_ID = 22;
		public const int LAST_RUN_DATE_COLUMN_ID = 23;
		public const int LAST_RUN_TIME_COLUMN_ID = 24;
		/// <summary>
		/// 25 is the highest ordinal and equals the column count.
		/// </summary>
		public const int STEP_UID_COLUMN_ID = 25;
		#endregion
	}
	#endregion
}
