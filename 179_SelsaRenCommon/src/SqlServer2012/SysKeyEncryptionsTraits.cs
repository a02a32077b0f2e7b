/*
 * Defines the [sys].[key_encryptions] view as constants: its name parts, ID, type code "V", four
 * flags that are all false, and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[key_encryptions] view. 
	/// </summary>
	public static class SysKeyEncryptionsTraits {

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
		/// The ordinals are contiguous from 1 to 5, so CRYPT_PROPERTY at 5 is the last column.
		/// </summary>
		public const int KEY_ID_COLUMN_ID = 1;
		public const int THUMBPRINT_COLUMN_ID = 2;
		public const int CRYPT_TYPE_COLUMN_ID = 3;
		public const int CRYPT_TYPE_DESC_COLUMN_ID = 4;
		public const int CRYPT_PROPERTY_COLUMN_ID = 5;
	}
}
