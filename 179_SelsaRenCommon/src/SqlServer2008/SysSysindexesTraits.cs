/*
 * Constants identifying the [sys].[sysindexes] view and giving ordinals for its twenty-nine
 * columns, the most of any class here.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysindexesTraits
    {
        public const string FULL_NAME = "[sys].[sysindexes]";
        /// <summary>
        /// Decimal -134, one below sysfulltextcatalogs and one above sysindexkeys.
        /// </summary>
        public const int ID = -0000000134;

        public const string SCHEMA = "sys";
        public const string NAME = "sysindexes";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals run 1 to 29 without gaps; INDID is 4 here but 2 in SysSysindexkeysTraits and
        /// SysSysidxstatsTraits, so the value must come from this class.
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
        /// The reserved columns are not in numeric name order: RESERVED is 10, RESERVED3 14,
        /// RESERVED4 15 and RESERVED2 20.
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
        /// <summary>
        /// NAME_COLUMN_ID sits at 26, late in the list, unlike SysSysidxstatsTraits where it is 3.
        /// </summary>
        public const int NAME_COLUMN_ID = 26;
        public const int STATBLOB_COLUMN_ID = 27;
        public const int MAXLEN_COLUMN_ID = 28;
        public const int ROWS_COLUMN_ID = 29;
    }
}
