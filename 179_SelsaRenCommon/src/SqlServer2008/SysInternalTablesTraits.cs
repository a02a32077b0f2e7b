/*
 * Holds compile-time constants for the sys.internal_tables view: its quoted and split names, an
 * object id, a type code, four flags and ids for 18 columns. It has no members that run and keeps
 * no state.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.internal_tables
	/// This metadata describes the sys.internal_tables TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysInternalTablesTraits
	{
		public const string FULL_NAME = "[sys].[internal_tables]";
		/// <summary>
		/// Like every member here, ID is a const, so callers compile its value into their own code
		/// and only see a new value once they are rebuilt.
		/// </summary>
		public const int ID = -468;

		public const string SCHEMA = "sys";
		public const string NAME = "internal_tables";
		/// <summary>
		/// "V" is the sys.objects type code for a view, which matches all four flags below being
		/// false.
		/// </summary>
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// NAME comes first here at 1, while OBJECT_ID is 2. sys.indexes numbers them the other way
		/// round, so ids cannot be reused from one traits class in another.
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
		public const int INTERNAL_TYPE_COLUMN_ID = 13;
		public const int INTERNAL_TYPE_DESC_COLUMN_ID = 14;
		public const int PARENT_ID_COLUMN_ID = 15;
		public const int PARENT_MINOR_ID_COLUMN_ID = 16;
		public const int LOB_DATA_SPACE_ID_COLUMN_ID = 17;
		public const int FILESTREAM_DATA_SPACE_ID_COLUMN_ID = 18;
	}
}
