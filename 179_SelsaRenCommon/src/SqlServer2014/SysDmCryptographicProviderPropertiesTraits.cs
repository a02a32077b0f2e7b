/*
 * Holds constants for [sys].[dm_cryptographic_provider_properties]: its quoted full name and
 * parts, a fixed ID, a type code and flags, and 1-based ids for its 14 columns. The key-support
 * columns form two groups of four, symmetric then asymmetric, with the same order inside each
 * group.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmCryptographicProviderPropertiesTraits
{
    public const string FULL_NAME = "[sys].[dm_cryptographic_provider_properties]"; public const int ID = -438926401;
    public const string SCHEMA = "sys";                             public const string NAME = "dm_cryptographic_provider_properties";
    public const string TYPE = "V";                                 public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;                             public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;                    public const int PROVIDER_ID_COLUMN_ID = 1;
    public const int GUID_COLUMN_ID = 2;                            public const int PROVIDER_VERSION_COLUMN_ID = 3;
    public const int SQLCRYPT_VERSION_COLUMN_ID = 4;                public const int FRIENDLY_NAME_COLUMN_ID = 5;
    /// <summary>
    /// Symmetric support, persistence, export and import take ids 7 to 10, and the asymmetric ones
    /// repeat that order at 11 to 14, so a matching asymmetric id is the symmetric id plus 4.
    /// </summary>
    public const int AUTHENTICATION_TYPE_COLUMN_ID = 6;             public const int SYMMETRIC_KEY_SUPPORT_COLUMN_ID = 7;
    public const int SYMMETRIC_KEY_PERSISTANCE_COLUMN_ID = 8;       public const int SYMMETRIC_KEY_EXPORT_COLUMN_ID = 9;
    public const int SYMMETRIC_KEY_IMPORT_COLUMN_ID = 10;           public const int ASYMMETRIC_KEY_SUPPORT_COLUMN_ID = 11;
    public const int ASYMMETRIC_KEY_PERSISTANCE_COLUMN_ID = 12;     public const int ASYMMETRIC_KEY_EXPORT_COLUMN_ID = 13;
    /// <summary>
    /// ASYMMETRIC_KEY_IMPORT takes the last id, 14.
    /// </summary>
    public const int ASYMMETRIC_KEY_IMPORT_COLUMN_ID = 14;
}
