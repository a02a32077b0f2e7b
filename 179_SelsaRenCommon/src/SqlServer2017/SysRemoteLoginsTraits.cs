/*
 * Holds compile-time constants for the sys.remote_logins view: name parts, type code, four false
 * kind flags and column ordinals 1 through 4.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysRemoteLoginsTraits
	{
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
		/// Ordinals count from 1, so a zero-based reader must subtract one.
		/// </summary>
		public const int SERVER_ID_COLUMN_ID = 1;
		public const int REMOTE_NAME_COLUMN_ID = 2;
		public const int LOCAL_PRINCIPAL_ID_COLUMN_ID = 3;
		public const int MODIFY_DATE_COLUMN_ID = 4;
	}
}
