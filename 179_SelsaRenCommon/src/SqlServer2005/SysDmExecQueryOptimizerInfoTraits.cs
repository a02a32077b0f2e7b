namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_exec_query_optimizer_info
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// This object is marked as NOT TABLE FUNCTION
	// This object is marked as VIEW OR TABLE FUNCTION
	// Object ID is: -917213099
	public static class SysDmExecQueryOptimizerInfoTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_query_optimizer_info]";
		public const int ID = -917213099;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_query_optimizer_info";
		/// <summary>
		/// A view, read without arguments.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 3: counter name, occurrence count, value.
		/// </summary>
		public const int COUNTER_COLUMN_ID = 1;
		public const int OCCURRENCE_COLUMN_ID = 2;
		public const int VALUE_COLUMN_ID = 3;
	}
}
