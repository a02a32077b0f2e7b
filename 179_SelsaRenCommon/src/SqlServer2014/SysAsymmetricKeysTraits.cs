/*
 * Gives the sys.asymmetric_keys view a fixed name and numbers its sixteen columns. Like the other
 * traits classes, it holds only consts.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysAsymmetricKeysTraits
    {
        public const string FULL_NAME = "[sys].[asymmetric_keys]";
        public const int ID = -469;
        public const string SCHEMA = "sys";
        public const string NAME = "asymmetric_keys";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;
        public const int PRINCIPAL_ID_COLUMN_ID = 2;
        public const int ASYMMETRIC_KEY_ID_COLUMN_ID = 3;
        /// <summary>
        /// Each _DESC column comes right after the column it names: PVT_KEY_ENCRYPTION_TYPE 4 then
        /// 5, and ALGORITHM 7 then 8. Inserting a column between them would shift every later
        /// number.
        /// </summary>
        public const int PVT_KEY_ENCRYPTION_TYPE_COLUMN_ID = 4;
        public const int PVT_KEY_ENCRYPTION_TYPE_DESC_COLUMN_ID = 5;
        public const int THUMBPRINT_COLUMN_ID = 6;
        public const int ALGORITHM_COLUMN_ID = 7;
        public const int ALGORITHM_DESC_COLUMN_ID = 8;
        public const int KEY_LENGTH_COLUMN_ID = 9;
        public const int SID_COLUMN_ID = 10;
        public const int STRING_SID_COLUMN_ID = 11;
        public const int PUBLIC_KEY_COLUMN_ID = 12;
        public const int ATTESTED_BY_COLUMN_ID = 13;
        public const int PROVIDER_TYPE_COLUMN_ID = 14;
        /// <summary>
        /// The two CRYPTOGRAPHIC_PROVIDER columns end the list at 15 and 16, and 16 is also the
        /// column count.
        /// </summary>
        public const int CRYPTOGRAPHIC_PROVIDER_GUID_COLUMN_ID = 15;
        public const int CRYPTOGRAPHIC_PROVIDER_ALGID_COLUMN_ID = 16;
    }
}
