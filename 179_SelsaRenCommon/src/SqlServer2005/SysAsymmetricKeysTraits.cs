/*
 * Holds constants for the sys.asymmetric_keys view: bracketed full name, schema, name, negative
 * ID, view type code, four flags and positions 1 through 13 of its columns.
 */
namespace SelsaRen.Common.SqlServer2005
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
        /// PVT_KEY_ENCRYPTION_TYPE and its DESC companion sit at 4 and 5 here and in
        /// SysCertificatesTraits.
        /// </summary>
        public const int PVT_KEY_ENCRYPTION_TYPE_COLUMN_ID = 4;

        public const int PVT_KEY_ENCRYPTION_TYPE_DESC_COLUMN_ID = 5;

        /// <summary>
        /// Several names also appear in SysCertificatesTraits at other positions: THUMBPRINT is 6
        /// here and 14 there, SID is 10 against 9, and ATTESTED_BY is 13 against 15.
        /// </summary>
        public const int THUMBPRINT_COLUMN_ID = 6;

        public const int ALGORITHM_COLUMN_ID = 7;

        public const int ALGORITHM_DESC_COLUMN_ID = 8;

        public const int KEY_LENGTH_COLUMN_ID = 9;

        public const int SID_COLUMN_ID = 10;

        public const int STRING_SID_COLUMN_ID = 11;

        public const int PUBLIC_KEY_COLUMN_ID = 12;

        public const int ATTESTED_BY_COLUMN_ID = 13;
    }
}
