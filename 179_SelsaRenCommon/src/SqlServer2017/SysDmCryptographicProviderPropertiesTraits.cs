/*
 * Constants naming the sys.dm_cryptographic_provider_properties object, which carries type code V
 * unlike the related algorithms, keys and sessions traits, and numbering its fourteen columns from
 * 1 to 14.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmCryptographicProviderPropertiesTraits
	{
		public const string FULL_NAME = "[sys].[dm_cryptographic_provider_properties]";
		public const int ID = -438926401;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_cryptographic_provider_properties";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int PROVIDER_ID_COLUMN_ID = 1;
		public const int GUID_COLUMN_ID = 2;
		public const int PROVIDER_VERSION_COLUMN_ID = 3;
		public const int SQLCRYPT_VERSION_COLUMN_ID = 4;
		public const int FRIENDLY_NAME_COLUMN_ID = 5;
		public const int AUTHENTICATION_TYPE_COLUMN_ID = 6;
		/// <summary>
		/// The symmetric key columns take ids 7 to 10 and the asymmetric ones 11 to 14, in the same
		/// order of support, persistance, export and import, so each asymmetric id is its symmetric
		/// counterpart plus four: SYMMETRIC_KEY_EXPORT 9 becomes ASYMMETRIC_KEY_EXPORT 13.
		/// </summary>
		public const int SYMMETRIC_KEY_SUPPORT_COLUMN_ID = 7;
		public const int SYMMETRIC_KEY_PERSISTANCE_COLUMN_ID = 8;
		public const int SYMMETRIC_KEY_EXPORT_COLUMN_ID = 9;
		public const int SYMMETRIC_KEY_IMPORT_COLUMN_ID = 10;
		public const int ASYMMETRIC_KEY_SUPPORT_COLUMN_ID = 11;
		public const int ASYMMETRIC_KEY_PERSISTANCE_COLUMN_ID = 12;
		public const int ASYMMETRIC_KEY_EXPORT_COLUMN_ID = 13;
		public const int ASYMMETRIC_KEY_IMPORT_COLUMN_ID = 14;
	}
}
