/*
 * Holds const metadata for [sys].[dm_cryptographic_provider_keys], with TYPE "IF", and 1-based ids
 * for its seven columns.
 */
namespace SelsaRen.Common.SqlServer2014;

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
    /// The algorithm columns start at 4 here but at 1 in
    /// SysDmCryptographicProviderAlgorithmsTraits. The key columns before them shift the numbering,
    /// though the order of the four shared columns stays the same.
    /// </summary>
    public const int ALGORITHM_ID_COLUMN_ID = 4;
    public const int ALGORITHM_TAG_COLUMN_ID = 5;
    public const int KEY_TYPE_COLUMN_ID = 6;
    public const int KEY_LENGTH_COLUMN_ID = 7;
}
