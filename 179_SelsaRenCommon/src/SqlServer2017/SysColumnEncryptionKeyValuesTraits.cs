namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Names sys.column_encryption_key_values and numbers its four columns 1 to 4.
    /// </summary>
    public static class SysColumnEncryptionKeyValuesTraits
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
        /// COLUMN_ENCRYPTION_KEY_ID is 1 here but 2 in SysColumnEncryptionKeysTraits, so use each
        /// class only with its own view.
        /// </summary>
        public const int COLUMN_ENCRYPTION_KEY_ID_COLUMN_ID = 1;
        public const int COLUMN_MASTER_KEY_ID_COLUMN_ID = 2;
        public const int ENCRYPTED_VALUE_COLUMN_ID = 3;
        public const int ENCRYPTION_ALGORITHM_NAME_COLUMN_ID = 4;
    }
}
