/*
 * Constants for the [sys].[openkeys] view and its seven column ordinals, numbered from 1.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysOpenkeysTraits {

		public const string FULL_NAME = "[sys].[openkeys]";
		/// <summary>
		/// This ID is a large negative int, as in the login token and system stopwords traits,
		/// rather than the three-digit values that most traits here use.
		/// </summary>
		public const int ID = -1047118026;
		public const string SCHEMA = "sys";
		public const string NAME = "openkeys";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int DATABASE_NAME_COLUMN_ID = 2;
		public const int KEY_ID_COLUMN_ID = 3;
		public const int KEY_NAME_COLUMN_ID = 4;
		public const int KEY_GUID_COLUMN_ID = 5;
		public const int OPENED_DATE_COLUMN_ID = 6;
		public const int STATUS_COLUMN_ID = 7;

    }
}
