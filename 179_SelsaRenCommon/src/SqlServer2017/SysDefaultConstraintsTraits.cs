/*
 * Constants that name the sys.default_constraints view and give one-based ids to its fifteen
 * columns; callers receive them as literal values at compile time.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDefaultConstraintsTraits
	{
		public const string FULL_NAME = "[sys].[default_constraints]";
		public const int ID = -408;
		public const string SCHEMA = "sys";
		public const string NAME = "default_constraints";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The ids run from 1 through 15 with no gaps, so DEFINITION_COLUMN_ID 14 sits at
		/// zero-based ordinal 13.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int SCHEMA_ID_COLUMN_ID = 4;
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
		/// <summary>
		/// TYPE_COLUMN_ID is the id of a column, unlike the class-level TYPE constant, which holds
		/// the object's own type code V.
		/// </summary>
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int CREATE_DATE_COLUMN_ID = 8;
		public const int MODIFY_DATE_COLUMN_ID = 9;
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;
		public const int IS_PUBLISHED_COLUMN_ID = 11;
		public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
		public const int PARENT_COLUMN_ID_COLUMN_ID = 13;
		public const int DEFINITION_COLUMN_ID = 14;
		public const int IS_SYSTEM_NAMED_COLUMN_ID = 15;
	}
}
