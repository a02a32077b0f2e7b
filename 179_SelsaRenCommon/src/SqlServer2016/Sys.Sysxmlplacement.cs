/*
 * Describes [sys].[sysxmlplacement] as constants: its name parts, ID 93, type "S", four flags that
 * are all true, and seven column ordinals.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysxmlplacementTraits
    {
        public const string FULL_NAME = "[sys].[sysxmlplacement]";
        public const Int32 ID = 93;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxmlplacement";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// There are seven consecutive ordinals starting at 1. MINOCCUR and MAXOCCUR are adjacent
        /// at 5 and 6, and DEFVAL is last at 7.
        /// </summary>
        public const Int32 PLACINGID_COLUMN_ID = 1;
        public const Int32 ORDINAL_COLUMN_ID = 2;
        public const Int32 PLACEDID_COLUMN_ID = 3;
        public const Int32 STATUS_COLUMN_ID = 4;
        public const Int32 MINOCCUR_COLUMN_ID = 5;
        public const Int32 MAXOCCUR_COLUMN_ID = 6;
        public const Int32 DEFVAL_COLUMN_ID = 7;
    }
}
