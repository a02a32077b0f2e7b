namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Describes sys.column_master_keys with its names, object id, view type code and six 1-based
    /// column ordinals.
    /// </summary>
    public static class SysColumnMasterKeysTraits
    {
        public const string FULL_NAME = "[sys].[column_master_keys]";
        public const int ID = -562;
        public const string SCHEMA = "sys";
        public const string NAME = "column_master_keys";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// The master key id is 2 here and also 2 in SysColumnEncryptionKeyValuesTraits. The
        /// matching number is a coincidence of layout and not a rule.
        /// </summary>
        public const int COLUMN_MASTER_KEY_ID_COLUMN_ID = 2;
        public const int CREATE_DATE_COLUMN_ID = 3;
        public const int MODIFY_DATE_COLUMN_ID = 4;
        /// <summary>
        /// The key store provider name at 5 and key path at 6 are the last two columns.
        /// </summary>
        public const int KEY_STORE_PROVIDER_NAME_COLUMN_ID = 5;
        public const int KEY_PATH_COLUMN_ID = 6;
    }
}
