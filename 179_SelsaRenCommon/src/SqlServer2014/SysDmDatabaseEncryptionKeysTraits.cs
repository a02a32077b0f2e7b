/*
 * Holds const metadata, one member per line, for [sys].[dm_database_encryption_keys]: its quoted
 * name parts, a fixed ID, a type code and flags, and 1-based ids for its 12 columns.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmDatabaseEncryptionKeysTraits
{
    public const string FULL_NAME = "[sys].[dm_database_encryption_keys]";
    public const int ID = -770418002;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_database_encryption_keys";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int DATABASE_ID_COLUMN_ID = 1;
    public const int ENCRYPTION_STATE_COLUMN_ID = 2;
    /// <summary>
    /// The five date columns, create, regenerate, modify, set and opened, take consecutive ids 3 to
    /// 7.
    /// </summary>
    public const int CREATE_DATE_COLUMN_ID = 3;
    public const int REGENERATE_DATE_COLUMN_ID = 4;
    public const int MODIFY_DATE_COLUMN_ID = 5;
    public const int SET_DATE_COLUMN_ID = 6;
    public const int OPENED_DATE_COLUMN_ID = 7;
    public const int KEY_ALGORITHM_COLUMN_ID = 8;
    public const int KEY_LENGTH_COLUMN_ID = 9;
    /// <summary>
    /// The encryptor thumbprint and encryptor type sit together at 10 and 11.
    /// </summary>
    public const int ENCRYPTOR_THUMBPRINT_COLUMN_ID = 10;
    public const int ENCRYPTOR_TYPE_COLUMN_ID = 11;
    /// <summary>
    /// PERCENT_COMPLETE takes the last id, 12.
    /// </summary>
    public const int PERCENT_COMPLETE_COLUMN_ID = 12;
}
