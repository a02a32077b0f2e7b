namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Gives sys.column_encryption_keys its names, object id, view type code and four column
    /// ordinals.
    /// </summary>
    public static class SysColumnEncryptionKeysTraits
    {
        public const string FULL_NAME = "[sys].[column_encryption_keys]";
        public const int ID = -563;
        public const string SCHEMA = "sys";
        public const string NAME = "column_encryption_keys";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// NAME comes first at 1 and the key id second at 2. The two date columns follow at 3 and
        /// 4.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int COLUMN_ENCRYPTION_KEY_ID_COLUMN_ID = 2;
        public const int CREATE_DATE_COLUMN_ID = 3;
        public const int MODIFY_DATE_COLUMN_ID = 4;
    }
}
