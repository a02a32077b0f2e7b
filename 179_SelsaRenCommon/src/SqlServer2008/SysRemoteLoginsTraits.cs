/*
 * Holds compile-time constants for the sys.remote_logins view: names, an object id, the type code
 * "V", four false flags and ids for four columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.remote_logins
	/// This metadata describes the sys.remote_logins TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysRemoteLoginsTraits
	{
		/// <summary>
		/// Keep FULL_NAME consistent with SCHEMA and NAME.
		/// </summary>
		public const string FULL_NAME = "[sys].[remote_logins]";
		public const int ID = -221;

		public const string SCHEMA = "sys";
		public const string NAME = "remote_logins";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// REMOTE_NAME is 2 here but 4 in SysLinkedLoginsTraits, so these ids are only valid for
		/// this view. MODIFY_DATE_COLUMN_ID 4 is zero-based ordinal 3.
		/// </summary>
		public const int SERVER_ID_COLUMN_ID = 1;
		public const int REMOTE_NAME_COLUMN_ID = 2;
		public const int LOCAL_PRINCIPAL_ID_COLUMN_ID = 3;
		public const int MODIFY_DATE_COLUMN_ID = 4;
	}
}
