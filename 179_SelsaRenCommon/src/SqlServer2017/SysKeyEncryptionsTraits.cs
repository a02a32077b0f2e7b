/*
 * Constants for the sys.key_encryptions view: its bracketed full name, schema and name, an ID, the
 * view type code V with all kind flags false, and ordinals 1 to 5 for its columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysKeyEncryptionsTraits
    {
        public const string FULL_NAME = "[sys].[key_encryptions]";
        public const int ID = -465;
        public const string SCHEMA = "sys";
        public const string NAME = "key_encryptions";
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
