/*
 * Constant identity and column layout for the system table [sys].[sysclsobjs], object ID 64, with
 * eight columns numbered from CLASS at 1.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSysclsobjsTraits
	{
		public const string FULL_NAME = "[sys].[sysclsobjs]";
		public const int ID = 64;
		public const string SCHEMA = "sys";
		public const string NAME = "sysclsobjs";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int CLASS_COLUMN_ID = 1;
		public const int ID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		/// <summary>
		/// This is the ordinal of the table's own type column; the class-level TYPE string is the
		/// object's type code S.
		/// </summary>
		public const int TYPE_COLUMN_ID = 5;
		public const int INTPROP_COLUMN_ID = 6;
		public const int CREATED_COLUMN_ID = 7;
		public const int MODIFIED_COLUMN_ID = 8;
	}
}
