/*
 * Holds compile-time constants for the sys.openkeys view: names, an object id, the type code "V",
 * four false flags and ids for seven columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.openkeys
	/// This metadata describes the sys.openkeys TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysOpenkeysTraits
	{
		public const string FULL_NAME = "[sys].[openkeys]";
		/// <summary>
		/// ID is an int const, and its value is compiled into callers.
		/// </summary>
		public const int ID = -1047118026;

		public const string SCHEMA = "sys";
		public const string NAME = "openkeys";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids run 1 to 7, so a zero-based ordinal is one lower; STATUS_COLUMN_ID 7 is ordinal 6.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int DATABASE_NAME_COLUMN_ID = 2;
		public const int KEY_ID_COLUMN_ID = 3;
		public const int KEY_NAME_COLUMN_ID = 4;
		public const int KEY_GUID_COLUMN_ID = 5;
		public const int OPENED_DATE_COLUMN_ID = 6;
		public const int STATUS_COLUMN_ID = 7;
	}
}
