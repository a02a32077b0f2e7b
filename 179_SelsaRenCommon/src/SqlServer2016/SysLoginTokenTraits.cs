/*
 * Constants for the [sys].[login_token] view and its five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysLoginTokenTraits {

		public const string FULL_NAME = "[sys].[login_token]";
 		/// <summary>
 		/// This ID is a large negative value, unlike the three-digit negatives used by most traits
 		/// here, so it needs the full int range.
 		/// </summary>
 		public const int ID = -77438453;
 		public const string SCHEMA = "sys";
 		public const string NAME = "login_token";
 		public const string TYPE = "V";
 		public const bool IS_SYSTEM_TABLE = false;
 		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int PRINCIPAL_ID_COLUMN_ID = 1;
		public const int SID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int TYPE_COLUMN_ID = 4;
		public const int USAGE_COLUMN_ID = 5;

    }
}
