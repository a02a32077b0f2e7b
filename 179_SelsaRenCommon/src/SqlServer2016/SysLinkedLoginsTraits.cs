/*
 * Constants for the [sys].[linked_logins] view and its five column ordinals, numbered from 1.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysLinkedLoginsTraits {

		public const string FULL_NAME = "[sys].[linked_logins]";
		public const int ID = -222;
		public const string SCHEMA = "sys";
		public const string NAME = "linked_logins";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// server_id and local_principal_id come first, at 1 and 2, ahead of the credential flag,
		/// remote name and modify date.
		/// </summary>
		public const int SERVER_ID_COLUMN_ID = 1;
		public const int LOCAL_PRINCIPAL_ID_COLUMN_ID = 2;
		public const int USES_SELF_CREDENTIAL_COLUMN_ID = 3;
		public const int REMOTE_NAME_COLUMN_ID = 4;
		public const int MODIFY_DATE_COLUMN_ID = 5;

    }
}
