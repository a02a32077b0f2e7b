/*
 * Holds compile-time constants for the sys.key_encryptions view: names, an object id, the type
 * code "V", four false flags and ids for its five columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.key_encryptions
	/// This metadata describes the sys.key_encryptions TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysKeyEncryptionsTraits
	{
		/// <summary>
		/// FULL_NAME has to match "[" + SCHEMA + "].[" + NAME + "]".
		/// </summary>
		public const string FULL_NAME = "[sys].[key_encryptions]";
		public const int ID = -465;

		public const string SCHEMA = "sys";
		public const string NAME = "key_encryptions";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Column ids are 1-based and contiguous, so CRYPT_PROPERTY_COLUMN_ID 5 is zero-based
		/// ordinal 4.
		/// </summary>
		public const int KEY_ID_COLUMN_ID = 1;
		public const int THUMBPRINT_COLUMN_ID = 2;
		public const int CRYPT_TYPE_COLUMN_ID = 3;
		public const int CRYPT_TYPE_DESC_COLUMN_ID = 4;
		public const int CRYPT_PROPERTY_COLUMN_ID = 5;
	}
}
