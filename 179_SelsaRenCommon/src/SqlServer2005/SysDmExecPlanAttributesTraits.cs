namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_exec_plan_attributes
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// Object ID is: -69842288
	public static class SysDmExecPlanAttributesTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_plan_attributes]";
		public const int ID = -69842288;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_plan_attributes";
		/// <summary>
		/// "IF": called with a plan handle argument.
		/// </summary>
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 3; each row is one attribute and its value.
		/// </summary>
		public const int ATTRIBUTE_COLUMN_ID = 1;
		public const int VALUE_COLUMN_ID = 2;
		public const int IS_CACHE_KEY_COLUMN_ID = 3;
	}
}
