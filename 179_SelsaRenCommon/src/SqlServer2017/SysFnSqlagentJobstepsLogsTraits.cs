/*
 * Compile-time metadata for [sys].[fn_sqlagent_jobsteps_logs]: name parts, numeric ID, TF type
 * code, four false flags and ordinals 1 to 4 for LOG_ID, LOG_TEXT, DATE_CREATED and STEP_UID.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnSqlagentJobstepsLogsTraits
	{
		public const string FULL_NAME = "[sys].[fn_sqlagent_jobsteps_logs]";
		public const int ID = -921000736;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_sqlagent_jobsteps_logs";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int LOG_ID_COLUMN_ID = 1;
		public const int LOG_TEXT_COLUMN_ID = 2;
		public const int DATE_CREATED_COLUMN_ID = 3;
		/// <summary>
		/// STEP_UID is 4 here but 25 in the job steps traits.
		/// </summary>
		public const int STEP_UID_COLUMN_ID = 4;
		#endregion
	}
	#endregion
}
