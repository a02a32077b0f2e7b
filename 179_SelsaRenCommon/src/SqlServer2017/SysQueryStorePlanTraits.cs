/*
 * Holds compile-time constants for the sys.query_store_plan view: its bracketed name, schema and
 * name, type code, four false kind flags and ordinals 1 through 23 for its columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysQueryStorePlanTraits
	{
		public const string FULL_NAME = "[sys].[query_store_plan]";
		/// <summary>
		/// Being C# constants, this ID and every ordinal below are copied into calling code when it
		/// is compiled, so a changed value reaches callers only after they are rebuilt.
		/// </summary>
		public const int ID = -537;
		public const string SCHEMA = "sys";
		public const string NAME = "query_store_plan";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		public const int PLAN_ID_COLUMN_ID = 1;
		/// <summary>
		/// The same-named column is ordinal 1 in SysQueryStoreQueryTraits.
		/// </summary>
		public const int QUERY_ID_COLUMN_ID = 2;
		public const int PLAN_GROUP_ID_COLUMN_ID = 3;
		public const int ENGINE_VERSION_COLUMN_ID = 4;
		public const int COMPATIBILITY_LEVEL_COLUMN_ID = 5;
		public const int QUERY_PLAN_HASH_COLUMN_ID = 6;
		public const int QUERY_PLAN_COLUMN_ID = 7;
		public const int IS_ONLINE_INDEX_PLAN_COLUMN_ID = 8;
		public const int IS_TRIVIAL_PLAN_COLUMN_ID = 9;
		public const int IS_PARALLEL_PLAN_COLUMN_ID = 10;
		public const int IS_FORCED_PLAN_COLUMN_ID = 11;
		/// <summary>
		/// Code and _DESC text pair up: 12 then 13, as with 16 and 17 below.
		/// </summary>
		public const int PLAN_FORCING_TYPE_COLUMN_ID = 12;
		public const int PLAN_FORCING_TYPE_DESC_COLUMN_ID = 13;
		public const int IS_NATIVELY_COMPILED_COLUMN_ID = 14;
		public const int FORCE_FAILURE_COUNT_COLUMN_ID = 15;
		public const int LAST_FORCE_FAILURE_REASON_COLUMN_ID = 16;
		public const int LAST_FORCE_FAILURE_REASON_DESC_COLUMN_ID = 17;
		public const int COUNT_COMPILES_COLUMN_ID = 18;
		public const int INITIAL_COMPILE_START_TIME_COLUMN_ID = 19;
		public const int LAST_COMPILE_START_TIME_COLUMN_ID = 20;
		public const int LAST_EXECUTION_TIME_COLUMN_ID = 21;
		public const int AVG_COMPILE_DURATION_COLUMN_ID = 22;
		public const int LAST_COMPILE_DURATION_COLUMN_ID = 23;
	}
}
