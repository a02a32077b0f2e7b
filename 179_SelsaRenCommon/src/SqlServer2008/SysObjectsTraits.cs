/*
 * Holds compile-time constants for the sys.objects view: quoted and split names, an object id, the
 * type code "V", four false flags and ids for 12 columns. Several other traits classes repeat
 * these same 12 ids at the start of their own lists.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.objects
	/// This metadata describes the sys.objects TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysObjectsTraits
	{
		/// <summary>
		/// Keep FULL_NAME, SCHEMA and NAME consistent with one another.
		/// </summary>
		public const string FULL_NAME = "[sys].[objects]";
		public const int ID = -385;

		public const string SCHEMA = "sys";
		public const string NAME = "objects";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids 1 to 12 are contiguous. SysProceduresTraits, SysInternalTablesTraits and
		/// SysKeyConstraintsTraits use the same first twelve.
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
	}
}
