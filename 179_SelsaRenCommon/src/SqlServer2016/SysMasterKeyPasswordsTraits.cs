/*
 * Constants for the [sys].[master_key_passwords] view: its quoted name, ID, type code "V", false
 * table-kind flags, and two column ordinals, credential_id at 1 and family_guid at 2.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysMasterKeyPasswordsTraits {

		public const string FULL_NAME = "[sys].[master_key_passwords]";
		public const int ID = -243;
		public const string SCHEMA = "sys";
		public const string NAME = "master_key_passwords";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CREDENTIAL_ID_COLUMN_ID = 1;
		public const int FAMILY_GUID_COLUMN_ID = 2;

    }
}
