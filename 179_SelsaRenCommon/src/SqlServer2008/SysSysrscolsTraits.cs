/*
 * Holds constants for [sys].[sysrscols]: naming, object id 3, type "S" with every flag true, and
 * column ordinals 1 through 14 in declaration order with no gaps.
 */
namespace SelsaRen.Common.SqlServer2008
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
        /// Ordinals count from 1, so a column's zero-based index is its constant minus 1; RSID (1)
        /// is at index 0 and DBFRAGID (14) at index 13.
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

        public const int OFFSET_COLUMN_ID = 10;

        public const int NULLBIT_COLUMN_ID = 11;

        public const int BITPOS_COLUMN_ID = 12;

        public const int COLGUID_COLUMN_ID = 13;

        public const int DBFRAGID_COLUMN_ID = 14;
    }
}
