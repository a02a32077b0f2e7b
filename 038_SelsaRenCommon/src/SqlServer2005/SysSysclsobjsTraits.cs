/*
 * Constants for [sys].[sysclsobjs], object ID 64: schema, name, type code, flags, and column IDs 1
 * to 8 for its eight columns. FULL_NAME repeats SCHEMA and NAME, so editing one without the other
 * leaves them disagreeing.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysclsobjsTraits
	{
		public const int CLASS_COLUMN_ID = 1;

		public const int CREATED_COLUMN_ID = 7;

		public const string FULL_NAME = "[sys].[sysclsobjs]";

		public const int ID = 64;

		public const int ID_COLUMN_ID = 2;

		public const int INTPROP_COLUMN_ID = 6;

		public const bool IS_FAKE_TABLE = true;

		public const bool IS_SYSTEM_TABLE = true;

		public const bool IS_TABLE = true;

		public const bool IS_TABLE_FUNCTION = true;

		public const int MODIFIED_COLUMN_ID = 8;

		public const string NAME = "sysclsobjs";

		public const int NAME_COLUMN_ID = 3;

		public const string SCHEMA = "sys";

		public const int STATUS_COLUMN_ID = 4;

		public const string TYPE = "S";

		public const int TYPE_COLUMN_ID = 5;
	}
}
