namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_exec_query_plan
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// Object ID is: -430121581
	public static class SysDmExecQueryPlanTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_query_plan]";
		public const int ID = -430121581;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_query_plan";
		/// <summary>
		/// "IF": called with a plan handle argument.
		/// </summary>
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 5; the plan itself is last at 5.
		/// </summary>
		public const int DBID_COLUMN_ID = 1;
		public const int OBJECTID_COLUMN_ID = 2;
		public const int NUMBER_COLUMN_ID = 3;
		public const int ENCRYPTED_COLUMN_ID = 4;
		public const int QUERY_PLAN_COLUMN_ID = 5;
	}
}
