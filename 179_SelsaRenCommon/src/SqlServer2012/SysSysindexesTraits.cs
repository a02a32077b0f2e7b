/*
 * Holds compile-time metadata for one catalog object: its bracketed two-part name, ID -134, the
 * "V" type code with all four classification flags false, and the 1-based ordinals of twenty-nine
 * columns. Because each value is const, it is copied into any assembly that uses it when that
 * assembly is compiled.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysindexesTraits
    {
        public const string FULL_NAME = "[sys].[sysindexes]";
        public const int ID = -134;
        public const string SCHEMA = "sys";
        public const string NAME = "sysindexes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals are contiguous from 1 to 29; inserting a column means shifting every later
        /// constant by one.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int STATUS_COLUMN_ID = 2;
        public const int FIRST_COLUMN_ID = 3;
        public const int INDID_COLUMN_ID = 4;
        public const int ROOT_COLUMN_ID = 5;
        public const int MINLEN_COLUMN_ID = 6;
        public const int KEYCNT_COLUMN_ID = 7;
        public const int GROUPID_COLUMN_ID = 8;
        public const int DPAGES_COLUMN_ID = 9;
        public const int RESERVED_COLUMN_ID = 10;
        public const int USED_COLUMN_ID = 11;
        public const int ROWCNT_COLUMN_ID = 12;
        public const int ROWMODCTR_COLUMN_ID = 13;
        /// <summary>
        /// RESERVED3 and RESERVED4 sit at 14 and 15 while RESERVED2 comes later at 20, so the
        /// ordinal order does not follow the numeric suffix.
        /// </summary>
        public const int RESERVED3_COLUMN_ID = 14;
        public const int RESERVED4_COLUMN_ID = 15;
        public const int XMAXLEN_COLUMN_ID = 16;
        public const int MAXIROW_COLUMN_ID = 17;
        public const int ORIGFILLFACTOR_COLUMN_ID = 18;
        public const int STATVERSION_COLUMN_ID = 19;
        public const int RESERVED2_COLUMN_ID = 20;
        public const int FIRSTIAM_COLUMN_ID = 21;
        public const int IMPID_COLUMN_ID = 22;
        public const int LOCKFLAGS_COLUMN_ID = 23;
        public const int PGMODCTR_COLUMN_ID = 24;
        public const int KEYS_COLUMN_ID = 25;
        public const int NAME_COLUMN_ID = 26;
        public const int STATBLOB_COLUMN_ID = 27;
        public const int MAXLEN_COLUMN_ID = 28;
        public const int ROWS_COLUMN_ID = 29;
    }
}
