/*
 * Gives the SQL Server 2014 view sys.key_encryptions as constants: its name forms, id, type code,
 * flags and the positions of its five columns.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysKeyEncryptionsTraits
    {
        public const string FULL_NAME = "[sys].[key_encryptions]";
        public const int ID = -465;
        public const string SCHEMA = "sys";
        public const string NAME = "key_encryptions";
        /// <summary>
        /// 'V' is the sys.objects type code for a view, which fits IS_TABLE and the other flags
        /// below all being false.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int KEY_ID_COLUMN_ID = 1;
        public const int THUMBPRINT_COLUMN_ID = 2;
        public const int CRYPT_TYPE_COLUMN_ID = 3;
        public const int CRYPT_TYPE_DESC_COLUMN_ID = 4;
        public const int CRYPT_PROPERTY_COLUMN_ID = 5;
    }
}

#pragma warning restore CS1591
