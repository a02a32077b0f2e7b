/*
 * Holds compile-time constants that describe the sys.indexes view: its quoted full name, schema
 * and name parts, an object id, a type code, four table-kind flags and a column id for each of its
 * 18 columns. There is no state and no method, so there is no call order to keep.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.indexes
	/// This metadata describes the sys.indexes TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysIndexesTraits
	{
		/// <summary>
		/// FULL_NAME must stay equal to "[" + SCHEMA + "].[" + NAME + "]"; when one of the three
		/// changes, change all three.
		/// </summary>
		public const string FULL_NAME = "[sys].[indexes]";
		public const int ID = -397;

		public const string SCHEMA = "sys";
		public const string NAME = "indexes";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Column ids run from 1 to 18 with no gaps. A zero-based reader ordinal is one lower, so
		/// OBJECT_ID_COLUMN_ID 1 is ordinal 0 and FILTER_DEFINITION_COLUMN_ID 18 is ordinal 17.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int TYPE_COLUMN_ID = 4;
		public const int TYPE_DESC_COLUMN_ID = 5;
		public const int IS_UNIQUE_COLUMN_ID = 6;
		public const int DATA_SPACE_ID_COLUMN_ID = 7;
		public const int IGNORE_DUP_KEY_COLUMN_ID = 8;
		public const int IS_PRIMARY_KEY_COLUMN_ID = 9;
		public const int IS_UNIQUE_CONSTRAINT_COLUMN_ID = 10;
		public const int FILL_FACTOR_COLUMN_ID = 11;
		public const int IS_PADDED_COLUMN_ID = 12;
		public const int IS_DISABLED_COLUMN_ID = 13;
		public const int IS_HYPOTHETICAL_COLUMN_ID = 14;
		public const int ALLOW_ROW_LOCKS_COLUMN_ID = 15;
		public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 16;
		public const int HAS_FILTER_COLUMN_ID = 17;
		public const int FILTER_DEFINITION_COLUMN_ID = 18;
	}
}
