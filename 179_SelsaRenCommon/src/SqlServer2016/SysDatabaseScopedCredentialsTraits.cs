/*
 * Constants that name the catalog view [sys].[database_scoped_credentials] and number its seven
 * columns from 1.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDatabaseScopedCredentialsTraits
	{
		public const string FULL_NAME = "[sys].[database_scoped_credentials]";
		public const int ID = -572;
		public const string SCHEMA = "sys";
		public const string NAME = "database_scoped_credentials";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// This column list matches SysDatabaseCredentialsTraits position for position, from
		/// credential_id at 1 to target_id at 7; only FULL_NAME, NAME and ID differ.
		/// </summary>
		public const int CREDENTIAL_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int CREDENTIAL_IDENTITY_COLUMN_ID = 3;
		public const int CREATE_DATE_COLUMN_ID = 4;
		public const int MODIFY_DATE_COLUMN_ID = 5;
		public const int TARGET_TYPE_COLUMN_ID = 6;
		public const int TARGET_ID_COLUMN_ID = 7;
	}
}
