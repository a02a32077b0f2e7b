/*
 * Holds const metadata, one member per line, for [sys].[dm_cryptographic_provider_algorithms]. Its
 * TYPE is "IF" rather than the "V" used by most sibling classes, and it has ids for four columns.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmCryptographicProviderAlgorithmsTraits
{
    public const string FULL_NAME = "[sys].[dm_cryptographic_provider_algorithms]";
    public const int ID = -187523193;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_cryptographic_provider_algorithms";
    public const string TYPE = "IF";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int ALGORITHM_ID_COLUMN_ID = 1;
    public const int ALGORITHM_TAG_COLUMN_ID = 2;
    public const int KEY_TYPE_COLUMN_ID = 3;
    /// <summary>
    /// KEY_LENGTH takes the last id, 4.
    /// </summary>
    public const int KEY_LENGTH_COLUMN_ID = 4;
}
