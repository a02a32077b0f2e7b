/*
 * Describes the sys.dm_cryptographic_provider_keys object, whose type code is IF, and numbers its
 * seven columns from 1 to 7.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmCryptographicProviderKeysTraits
	{
		public const string FULL_NAME = "[sys].[dm_cryptographic_provider_keys]";
		public const int ID = -968697804;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_cryptographic_provider_keys";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int KEY_ID_COLUMN_ID = 1;
		public const int KEY_NAME_COLUMN_ID = 2;
		public const int KEY_THUMBPRINT_COLUMN_ID = 3;
		/// <summary>
		/// ALGORITHM_ID, ALGORITHM_TAG, KEY_TYPE and KEY_LENGTH sit at ids 4 to 7 here but 1 to 4
		/// in the provider algorithms traits; they are three places higher because the key id, name
		/// and thumbprint come first.
		/// </summary>
		public const int ALGORITHM_ID_COLUMN_ID = 4;
		public const int ALGORITHM_TAG_COLUMN_ID = 5;
		public const int KEY_TYPE_COLUMN_ID = 6;
		public const int KEY_LENGTH_COLUMN_ID = 7;
	}
}
