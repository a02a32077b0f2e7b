/*
 * Holds constants for the [sys].[master_key_passwords] view: its naming values, ID, type code "V",
 * four false flags, and two column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[master_key_passwords] view. 
	/// </summary>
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

		/// <summary>
		/// There are only two ordinals, 1 and 2, so the view is described as having two columns.
		/// </summary>
		public const int CREDENTIAL_ID_COLUMN_ID = 1;
		public const int FAMILY_GUID_COLUMN_ID = 2;
	}
}
