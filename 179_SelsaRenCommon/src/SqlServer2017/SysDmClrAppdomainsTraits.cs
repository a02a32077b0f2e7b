/*
 * Names the sys.dm_clr_appdomains view and lists ids for its fifteen columns, numbered 1 to 15 in
 * declaration order; every value is const and so is fixed into callers when they are compiled.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmClrAppdomainsTraits
	{
		public const string FULL_NAME = "[sys].[dm_clr_appdomains]";
		public const int ID = -255517258;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_clr_appdomains";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// APPDOMAIN_ADDRESS_COLUMN_ID is 1 here, 2 in the loaded assemblies traits and 3 in the
		/// CLR tasks traits, so the same column name has a different id in each view.
		/// </summary>
		public const int APPDOMAIN_ADDRESS_COLUMN_ID = 1;
		public const int APPDOMAIN_ID_COLUMN_ID = 2;
		public const int APPDOMAIN_NAME_COLUMN_ID = 3;
		public const int CREATION_TIME_COLUMN_ID = 4;
		public const int DB_ID_COLUMN_ID = 5;
		public const int USER_ID_COLUMN_ID = 6;
		public const int STATE_COLUMN_ID = 7;
		public const int STRONG_REFCOUNT_COLUMN_ID = 8;
		public const int WEAK_REFCOUNT_COLUMN_ID = 9;
		public const int COST_COLUMN_ID = 10;
		public const int VALUE_COLUMN_ID = 11;
		public const int COMPATIBILITY_LEVEL_COLUMN_ID = 12;
		public const int TOTAL_PROCESSOR_TIME_MS_COLUMN_ID = 13;
		public const int TOTAL_ALLOCATED_MEMORY_KB_COLUMN_ID = 14;
		public const int SURVIVED_MEMORY_KB_COLUMN_ID = 15;
	}
}
