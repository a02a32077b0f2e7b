/*
 * Holds compile-time constants for the sys.plan_guides view: quoted and split names, an object id,
 * the type code "V", four false flags and ids for 12 columns. There is no state and no behaviour.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.plan_guides
	/// This metadata describes the sys.plan_guides TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysPlanGuidesTraits
	{
		/// <summary>
		/// FULL_NAME must match "[" + SCHEMA + "].[" + NAME + "]"; change all three at once.
		/// </summary>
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
		/// Ids are contiguous from 1, so a zero-based ordinal is one lower; QUERY_TEXT_COLUMN_ID 6
		/// is ordinal 5.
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
		/// <summary>
		/// HINTS_COLUMN_ID 12 is the last id, which is zero-based ordinal 11.
		/// </summary>
		public const int HINTS_COLUMN_ID = 12;
	}
}
