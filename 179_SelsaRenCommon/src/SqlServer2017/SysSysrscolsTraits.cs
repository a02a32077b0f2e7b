/*
 * Constants for [sys].[sysrscols]: object ID 3, type code "S" with all four flags true, and
 * ordinals 1 to 13 from RSID to COLGUID.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysrscolsTraits
    {
        public const string FULL_NAME = "[sys].[sysrscols]";
        public const int ID = 3;
        public const string SCHEMA = "sys";
        public const string NAME = "sysrscols";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// RSID at 1 and RSCOLID at 2 come before HBCOLID at 3.
        /// </summary>
        public const int RSID_COLUMN_ID = 1;
        public const int RSCOLID_COLUMN_ID = 2;
        public const int HBCOLID_COLUMN_ID = 3;
        public const int RCMODIFIED_COLUMN_ID = 4;
        public const int TI_COLUMN_ID = 5;
        public const int CID_COLUMN_ID = 6;
        public const int ORDKEY_COLUMN_ID = 7;
        public const int MAXINROWLEN_COLUMN_ID = 8;
        public const int STATUS_COLUMN_ID = 9;
        /// <summary>
        /// OFFSET, NULLBIT and BITPOS sit together at 10 to 12, just before COLGUID at 13.
        /// </summary>
        public const int OFFSET_COLUMN_ID = 10;
        public const int NULLBIT_COLUMN_ID = 11;
        public const int BITPOS_COLUMN_ID = 12;
        public const int COLGUID_COLUMN_ID = 13;
    }
}
