/*
 * Holds compile-time constants for the sys.master_key_passwords view: names, an object id, the
 * type code "V", four false flags and two column ids.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.master_key_passwords
	/// This metadata describes the sys.master_key_passwords TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysMasterKeyPasswordsTraits
	{
		/// <summary>
		/// FULL_NAME must stay in line with SCHEMA and NAME.
		/// </summary>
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
		/// These ids are 1-based, so FAMILY_GUID_COLUMN_ID 2 is zero-based ordinal 1.
		/// </summary>
		public const int CREDENTIAL_ID_COLUMN_ID = 1;
		public const int FAMILY_GUID_COLUMN_ID = 2;
	}
}
