/*
 * Holds compile-time constants for the sys.key_constraints view: names, an object id, a type code,
 * four flags and column ids 1 to 14. There is no state or behaviour.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.key_constraints
	/// This metadata describes the sys.key_constraints TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysKeyConstraintsTraits
	{
		/// <summary>
		/// The bracketed FULL_NAME repeats SCHEMA and NAME and must be kept in step with them by
		/// hand.
		/// </summary>
		public const string FULL_NAME = "[sys].[key_constraints]";
		public const int ID = -406;

		public const string SCHEMA = "sys";
		public const string NAME = "key_constraints";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids 1 through 12 follow the same names and order as SysObjectsTraits. UNIQUE_INDEX_ID
		/// and IS_SYSTEM_NAMED then extend that layout as 13 and 14.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int SCHEMA_ID_COLUMN_ID = 4;
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int CREATE_DATE_COLUMN_ID = 8;
		public const int MODIFY_DATE_COLUMN_ID = 9;
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;
		public const int IS_PUBLISHED_COLUMN_ID = 11;
		public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
		public const int UNIQUE_INDEX_ID_COLUMN_ID = 13;
		public const int IS_SYSTEM_NAMED_COLUMN_ID = 14;
	}
}
