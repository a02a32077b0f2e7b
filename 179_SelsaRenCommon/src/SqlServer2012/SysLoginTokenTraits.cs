/*
 * Captures the [sys].[login_token] view as constants: its bracketed and split names, ID, type code
 * "V", four false flags, and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[login_token] view. 
	/// </summary>
	public static class SysLoginTokenTraits {

		public const string FULL_NAME = "[sys].[login_token]";
		/// <summary>
		/// ID is a fixed negative int. It is not computed from any other member here.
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
