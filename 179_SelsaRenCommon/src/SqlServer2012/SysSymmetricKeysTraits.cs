/*
 * Names the [sys].[symmetric_keys] view and maps 13 of its columns to ordinals 1 through 13 as
 * compile-time constants.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSymmetricKeysTraits
    {
        public const string FULL_NAME = "[sys].[symmetric_keys]";
        public const int ID = -464;
        public const string SCHEMA = "sys";
        public const string NAME = "symmetric_keys";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        public const int PRINCIPAL_ID_COLUMN_ID = 2;
        public const int SYMMETRIC_KEY_ID_COLUMN_ID = 3;
        public const int KEY_LENGTH_COLUMN_ID = 4;
        /// <summary>
        /// KEY_ALGORITHM is at 5, but its description column is ALGORITHM_DESC at 6, not
        /// KEY_ALGORITHM_DESC, so search for the shorter name when looking it up.
        /// </summary>
        public const int KEY_ALGORITHM_COLUMN_ID = 5;
        public const int ALGORITHM_DESC_COLUMN_ID = 6;
        public const int CREATE_DATE_COLUMN_ID = 7;
        public const int MODIFY_DATE_COLUMN_ID = 8;
        public const int KEY_GUID_COLUMN_ID = 9;
        public const int KEY_THUMBPRINT_COLUMN_ID = 10;
        public const int PROVIDER_TYPE_COLUMN_ID = 11;
        /// <summary>
        /// The two cryptographic provider columns close the list at 12 and 13.
        /// </summary>
        public const int CRYPTOGRAPHIC_PROVIDER_GUID_COLUMN_ID = 12;
        public const int CRYPTOGRAPHIC_PROVIDER_ALGID_COLUMN_ID = 13;
    }
}
