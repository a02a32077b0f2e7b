/*
 * Holds constant metadata for sys.dm_exec_text_query_plan, type code "IF", with five column
 * positions. The first four match SysDmExecSqlTextTraits, and position 5 is QUERY_PLAN instead of
 * TEXT.
 */
namespace SelsaRen.Common.SqlServer2012
{
	/// <summary>
	/// Common metadata for entities within sys.dm_exec_text_query_plan
	/// </summary>
	public static class SysDmExecTextQueryPlanTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_text_query_plan]";

		public const int ID = -759672739;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_text_query_plan";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns

		public const int DBID_COLUMN_ID = 1;
		public const int OBJECTID_COLUMN_ID = 2;
		public const int NUMBER_COLUMN_ID = 3;
		public const int ENCRYPTED_COLUMN_ID = 4;
		public const int QUERY_PLAN_COLUMN_ID = 5;

		#endregion
	}
}
