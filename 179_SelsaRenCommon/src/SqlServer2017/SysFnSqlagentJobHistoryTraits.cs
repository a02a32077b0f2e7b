/*
 * Compile-time metadata for [sys].[fn_sqlagent_job_history]: name parts, numeric ID, TF type code,
 * four false flags and one-based ordinals 1 to 13 for its result columns, all as consts.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnSqlagentJobHistoryTraits
	{
		public const string FULL_NAME = "[sys].[fn_sqlagent_job_history]";
		public const int ID = -998585937;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_sqlagent_job_history";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int INSTANCE_ID_COLUMN_ID = 1;
		public const int JOB_ID_COLUMN_ID = 2;
		public const int STEP_ID_COLUMN_ID = 3;
		public const int SQL_MESSAGE_ID_COLUMN_ID = 4;
		public const int SQL_SEVERITY_COLUMN_ID = 5;
		public const int MESSAGE_COLUMN_ID = 6;
		public const int RUN_STATUS_COLUMN_ID = 7;
		/// <summary>
		/// RUN_DATE, RUN_TIME and RUN_DURATION take consecutive ordinals 8 to 10. As with every ID
		/// here, the zero-based reader index is one less, so RUN_DATE is index 7.
		/// </summary>
		public const int RUN_DATE_COLUMN_ID = 8;
		public const int RUN_TIME_COLUMN_ID = 9;
		public const int RUN_DURATION_COLUMN_ID = 10;
		public const int OPERATOR_ID_EMAILED_COLUMN_ID = 11;
		public const int OPERATOR_ID_PAGED_COLUMN_ID = 12;
		public const int RETRIES_ATTEMPTED_COLUMN_ID = 13;
		#endregion
	}
	#endregion
}
