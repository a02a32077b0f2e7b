/*
 * Holds constants for the sys.certificates view: bracketed full name, schema, name, negative ID,
 * view type code, four flags and positions 1 through 15 of its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysCertificatesTraits
    {
        public const string FULL_NAME = "[sys].[certificates]";

        public const int ID = -467;

        public const string SCHEMA = "sys";

        public const string NAME = "certificates";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;

        /// <summary>
        /// CERTIFICATE_ID takes position 2, which pushes PRINCIPAL_ID to 3. SysAsymmetricKeysTraits
        /// has PRINCIPAL_ID at 2 and its own key ID at 3.
        /// </summary>
        public const int CERTIFICATE_ID_COLUMN_ID = 2;

        public const int PRINCIPAL_ID_COLUMN_ID = 3;

        public const int PVT_KEY_ENCRYPTION_TYPE_COLUMN_ID = 4;

        public const int PVT_KEY_ENCRYPTION_TYPE_DESC_COLUMN_ID = 5;

        public const int IS_ACTIVE_FOR_BEGIN_DIALOG_COLUMN_ID = 6;

        public const int ISSUER_NAME_COLUMN_ID = 7;

        public const int CERT_SERIAL_NUMBER_COLUMN_ID = 8;

        public const int SID_COLUMN_ID = 9;

        public const int STRING_SID_COLUMN_ID = 10;

        public const int SUBJECT_COLUMN_ID = 11;

        public const int EXPIRY_DATE_COLUMN_ID = 12;

        public const int START_DATE_COLUMN_ID = 13;

        /// <summary>
        /// THUMBPRINT comes near the end here, at 14, unlike position 6 in SysAsymmetricKeysTraits.
        /// </summary>
        public const int THUMBPRINT_COLUMN_ID = 14;

        public const int ATTESTED_BY_COLUMN_ID = 15;
    }
}
