/*
 * Constants for the [sys].[objects] view: its quoted name, ID, type code "V", false table-kind
 * flags, and 12 column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysObjectsTraits {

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
		/// These 12 ordinals are the shared prefix of SysInternalTablesTraits and
		/// SysKeyConstraintsTraits, which add their own columns from 13 on, so renumbering here
		/// without changing those classes breaks the match.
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
