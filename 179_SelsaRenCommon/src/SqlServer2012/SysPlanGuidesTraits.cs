/*
 * Supplies constants for the [sys].[plan_guides] view: its full and split names, ID, type code
 * "V", four flags that are all false, and twelve column ordinals. There is no state and there are
 * no methods.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[plan_guides] view. 
	/// </summary>
	public static class SysPlanGuidesTraits {

		public const string FULL_NAME = "[sys].[plan_guides]";
		public const int ID = -485;

		public const string SCHEMA = "sys";
		public const string NAME = "plan_guides";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The ordinals run 1 to 12 with no gaps. For example, QUERY_TEXT is 6 and HINTS, the last
		/// column, is 12.
		/// </summary>
		public const int PLAN_GUIDE_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int CREATE_DATE_COLUMN_ID = 3;
		public const int MODIFY_DATE_COLUMN_ID = 4;
		public const int IS_DISABLED_COLUMN_ID = 5;
		public const int QUERY_TEXT_COLUMN_ID = 6;
		public const int SCOPE_TYPE_COLUMN_ID = 7;
		public const int SCOPE_TYPE_DESC_COLUMN_ID = 8;
		public const int SCOPE_OBJECT_ID_COLUMN_ID = 9;
		public const int SCOPE_BATCH_COLUMN_ID = 10;
		public const int PARAMETERS_COLUMN_ID = 11;
		public const int HINTS_COLUMN_ID = 12;
	}
}
