/*
 * Constants for the sys.column_encryption_key_values view and the ordinals of its four columns.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysColumnEncryptionKeyValuesTraits
	{
		public const string FULL_NAME = "[sys].[column_encryption_key_values]";
		public const int ID = -564;
		public const string SCHEMA = "sys";
		public const string NAME = "column_encryption_key_values";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// COLUMN_ENCRYPTION_KEY_ID is ordinal 1 here, but the same-named constant in
		/// SysColumnEncryptionKeysTraits is 2. An ordinal must always be taken from the class for
		/// the view being read.
		/// </summary>
		public const int COLUMN_ENCRYPTION_KEY_ID_COLUMN_ID = 1;
		public const int COLUMN_MASTER_KEY_ID_COLUMN_ID = 2;
		public const int ENCRYPTED_VALUE_COLUMN_ID = 3;
		public const int ENCRYPTION_ALGORITHM_NAME_COLUMN_ID = 4;
	} // class SysColumnEncryptionKeyValuesTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
