/*
 * Holds compile-time constants for the sys.linked_logins view: names, an object id, the type code
 * "V", four false flags and ids for five columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.linked_logins
	/// This metadata describes the sys.linked_logins TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysLinkedLoginsTraits
	{
		public const string FULL_NAME = "[sys].[linked_logins]";
		/// <summary>
		/// ID is a const, so the value is copied into each caller when that caller is compiled.
		/// </summary>
		public const int ID = -222;

		public const string SCHEMA = "sys";
		public const string NAME = "linked_logins";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids run 1 to 5. A zero-based ordinal is the id minus one, so REMOTE_NAME_COLUMN_ID 4 is
		/// ordinal 3.
		/// </summary>
		public const int SERVER_ID_COLUMN_ID = 1;
		public const int LOCAL_PRINCIPAL_ID_COLUMN_ID = 2;
		public const int USES_SELF_CREDENTIAL_COLUMN_ID = 3;
		public const int REMOTE_NAME_COLUMN_ID = 4;
		public const int MODIFY_DATE_COLUMN_ID = 5;
	}
}
