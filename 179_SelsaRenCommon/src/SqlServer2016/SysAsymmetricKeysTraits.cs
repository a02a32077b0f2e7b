namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAsymmetricKeys" />.
    /// </summary>
    public static class SysAsymmetricKeysTraits
    {
        /// <summary>
        /// Equals to "[sys].[asymmetric_keys]"
        /// </summary>
        public const string FULL_NAME = "[sys].[asymmetric_keys]";
        /// <summary>
        /// Equals to -469
        /// </summary>
        public const int ID = -469;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "asymmetric_keys"
        /// </summary>
        public const string NAME = "asymmetric_keys";
        /// <summary>
        /// Equals to "V"
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Equals to 1
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int ASYMMETRIC_KEY_ID_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int PVT_KEY_ENCRYPTION_TYPE_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int PVT_KEY_ENCRYPTION_TYPE_DESC_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int THUMBPRINT_COLUMN_ID = 6;
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int ALGORITHM_COLUMN_ID = 7;
        /// <summary>
        /// Equals to 8
        /// </summary>
        public const int ALGORITHM_DESC_COLUMN_ID = 8;
        /// <summary>
        /// Equals to 9
        /// </summary>
        public const int KEY_LENGTH_COLUMN_ID = 9;
        /// <summary>
        /// Equals to 10
        /// </summary>
        public const int SID_COLUMN_ID = 10;
        /// <summary>
        /// Equals to 11
        /// </summary>
        public const int STRING_SID_COLUMN_ID = 11;
        /// <summary>
        /// Equals to 12
        /// </summary>
        public const int PUBLIC_KEY_COLUMN_ID = 12;
        /// <summary>
        /// Equals to 13
        /// </summary>
        public const int ATTESTED_BY_COLUMN_ID = 13;
        /// <summary>
        /// Equals to 14
        /// </summary>
        public const int PROVIDER_TYPE_COLUMN_ID = 14;
        /// <summary>
        /// Equals to 15
        /// </summary>
        public const int CRYPTOGRAPHIC_PROVIDER_GUID_COLUMN_ID = 15;
        /// <summary>
        /// Equals to 16
        /// </summary>
        public const int CRYPTOGRAPHIC_PROVIDER_ALGID_COLUMN_ID = 16;
    }
}
