namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_exec_cached_plan_dependent_objects
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// Object ID is: -1050437832
	public static class SysDmExecCachedPlanDependentObjectsTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_cached_plan_dependent_objects]";
		public const int ID = -1050437832;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_cached_plan_dependent_objects";
		/// <summary>
		/// "IF": called with arguments, not read as a view.
		/// </summary>
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals differ from the cached plans view, where USECOUNTS is 3, not 1; don't reuse
		/// them across tables.
		/// </summary>
		public const int USECOUNTS_COLUMN_ID = 1;
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 2;
		/// <summary>
		/// Last column, ordinal 3.
		/// </summary>
		public const int CACHEOBJTYPE_COLUMN_ID = 3;
	}
}
