/*
 * Describes the catalog view [sys].[sql_logins] with const identity values and the positions of
 * its 14 columns, numbered 1 to 14 with no gaps.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysSqlLoginsTraits
	{
		public const string FULL_NAME = @"[sys].[sql_logins]";
		public const int ID = -223;
		public const string SCHEMA = @"sys";
		public const string NAME = @"sql_logins";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int NAME_COLUMN_ID = 1;
		public const int PRINCIPAL_ID_COLUMN_ID = 2;
		public const int SID_COLUMN_ID = 3;
		/// <summary>
		/// Points at the login's type column and is independent of the TYPE constant V above.
		/// </summary>
		public const int TYPE_COLUMN_ID = 4;
		public const int TYPE_DESC_COLUMN_ID = 5;
		public const int IS_DISABLED_COLUMN_ID = 6;
		public const int CREATE_DATE_COLUMN_ID = 7;
		public const int MODIFY_DATE_COLUMN_ID = 8;
		public const int DEFAULT_DATABASE_NAME_COLUMN_ID = 9;
		public const int DEFAULT_LANGUAGE_NAME_COLUMN_ID = 10;
		/// <summary>
		/// The credential id at 11 is followed by the two checking flags at 12 and 13, and the hash
		/// column takes the last position, 14.
		/// </summary>
		public const int CREDENTIAL_ID_COLUMN_ID = 11;
		public const int IS_POLICY_CHECKED_COLUMN_ID = 12;
		public const int IS_EXPIRATION_CHECKED_COLUMN_ID = 13;
		public const int PASSWORD_HASH_COLUMN_ID = 14;
	}
}
