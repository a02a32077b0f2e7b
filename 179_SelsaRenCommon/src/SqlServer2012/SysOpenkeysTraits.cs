/*
 * Holds constants for the [sys].[openkeys] view: its full and split names, ID, type code "V", four
 * false flags, and seven column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[openkeys] view. 
	/// </summary>
	public static class SysOpenkeysTraits {

		public const string FULL_NAME = "[sys].[openkeys]";
		/// <summary>
		/// ID is a fixed negative int. It is not derived from the name or from any other member.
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
		/// The ordinals run 1 to 7 without gaps, and STATUS is the last column at 7.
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
