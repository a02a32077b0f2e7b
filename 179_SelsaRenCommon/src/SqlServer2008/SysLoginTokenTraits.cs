/*
 * Holds compile-time constants for the sys.login_token view: names, an object id, the type code
 * "V", four false flags and ids for five columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.login_token
	/// This metadata describes the sys.login_token TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysLoginTokenTraits
	{
		/// <summary>
		/// Keep FULL_NAME equal to the bracketed join of SCHEMA and NAME below.
		/// </summary>
		public const string FULL_NAME = "[sys].[login_token]";
		public const int ID = -77438453;

		public const string SCHEMA = "sys";
		public const string NAME = "login_token";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Column ids are 1-based, so USAGE_COLUMN_ID 5 is zero-based ordinal 4.
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 1;
		public const int SID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int TYPE_COLUMN_ID = 4;
		public const int USAGE_COLUMN_ID = 5;
	}
}
