/*
 * Lists constants for the [sys].[linked_logins] view: its identity values, type code "V", four
 * flags that are all false, and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[linked_logins] view. 
	/// </summary>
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
		/// The ordinals run 1 through 5 with no gaps. REMOTE_NAME sits at 4, and MODIFY_DATE, the
		/// last column, is at 5.
		/// </summary>
		public const int SERVER_ID_COLUMN_ID = 1;
		public const int LOCAL_PRINCIPAL_ID_COLUMN_ID = 2;
		public const int USES_SELF_CREDENTIAL_COLUMN_ID = 3;
		public const int REMOTE_NAME_COLUMN_ID = 4;
		public const int MODIFY_DATE_COLUMN_ID = 5;
	}
}
