namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Describes sys.certificates with constants for its names, object id, view type code and
    /// seventeen 1-based column ordinals. Several column names also appear in
    /// SysAsymmetricKeysTraits but at different ordinals, so the two classes cannot be used in
    /// place of each other.
    /// </summary>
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
        /// <summary>
        /// Ordinals run 1 to 17 with no gaps.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int CERTIFICATE_ID_COLUMN_ID = 2;
        /// <summary>
        /// PRINCIPAL_ID is 3 here but 2 in the asymmetric key view. THUMBPRINT is 14 here but 6
        /// there. Only PVT_KEY_ENCRYPTION_TYPE and its description share ordinals 4 and 5.
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int PVT_KEY_ENCRYPTION_TYPE_COLUMN_ID = 4;
        public const int PVT_KEY_ENCRYPTION_TYPE_DESC_COLUMN_ID = 5;
        public const int IS_ACTIVE_FOR_BEGIN_DIALOG_COLUMN_ID = 6;
        public const int ISSUER_NAME_COLUMN_ID = 7;
        public const int CERT_SERIAL_NUMBER_COLUMN_ID = 8;
        public const int SID_COLUMN_ID = 9;
        public const int STRING_SID_COLUMN_ID = 10;
        public const int SUBJECT_COLUMN_ID = 11;
        /// <summary>
        /// EXPIRY_DATE at 12 comes before START_DATE at 13, so do not assume date columns are in
        /// calendar order.
        /// </summary>
        public const int EXPIRY_DATE_COLUMN_ID = 12;
        public const int START_DATE_COLUMN_ID = 13;
        public const int THUMBPRINT_COLUMN_ID = 14;
        public const int ATTESTED_BY_COLUMN_ID = 15;
        public const int PVT_KEY_LAST_BACKUP_DATE_COLUMN_ID = 16;
        public const int KEY_LENGTH_COLUMN_ID = 17;
    }
}
