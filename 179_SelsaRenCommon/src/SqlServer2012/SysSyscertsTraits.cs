/*
 * Constants for the S-typed [sys].[syscerts] object, with object ID 46, all four kind flags true
 * and ten column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSyscertsTraits
    {
        public const string FULL_NAME = "[sys].[syscerts]";
        public const int ID = 46;
        public const string SCHEMA = "sys";
        public const string NAME = "syscerts";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int ISSUER_COLUMN_ID = 3;
        public const int SNUM_COLUMN_ID = 4;
        public const int THUMBPRINT_COLUMN_ID = 5;
        /// <summary>
        /// PKEY and ENCRTYPE are 6 and 7 here but 7 and 8 in the sysasymkeys class, so columns with
        /// the same name still have different ordinals in each object.
        /// </summary>
        public const int PKEY_COLUMN_ID = 6;
        public const int ENCRTYPE_COLUMN_ID = 7;
        public const int CERT_COLUMN_ID = 8;
        public const int STATUS_COLUMN_ID = 9;
        public const int LASTPKEYBACKUP_COLUMN_ID = 10;
    }
}
