/*
 * Compile-time metadata for [sys].[fn_sqlagent_jobs]: name parts, numeric ID, TF type code, four
 * false flags and ordinals 1 to 9 for its result columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnSqlagentJobsTraits
	{
		public const string FULL_NAME = "[sys].[fn_sqlagent_jobs]";
		public const int ID = -836572785;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_sqlagent_jobs";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		/// <summary>
		/// JOB_ID is 1 here and also in the job steps traits, but 2 in the job history traits, so
		/// equal names across these classes do not mean equal ordinals.
		/// </summary>
		public const int JOB_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int ENABLED_COLUMN_ID = 3;
		public const int DESCRIPTION_COLUMN_ID = 4;
		public const int START_STEP_ID_COLUMN_ID = 5;
		public const int NOTIFY_LEVEL_EVENTLOG_COLUMN_ID = 6;
		public const int DELETE_LEVEL_COLUMN_ID = 7;
		public const int DATE_CREATED_COLUMN_ID = 8;
		public const int DATE_MODIFIED_COLUMN_ID = 9;
		#endregion
	}
	#endregion
}
