/*
 * Holds compile-time constants for the catalog object [sys].[sysxlgns]: its bracket-quoted name,
 * numeric ID, schema, type code, four boolean flags, and the 1-based ordinal of each of its ten
 * columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysxlgnsTraits
    {
        /// <summary>
        /// FULL_NAME must stay equal to "[" + SCHEMA + "].[" + NAME + "]"; nothing derives one from
        /// the other.
        /// </summary>
        public const string FULL_NAME = "[sys].[sysxlgns]";
        public const Int32 ID = 42;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxlgns";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const Int32 ID_COLUMN_ID = 1;
        public const Int32 NAME_COLUMN_ID = 2;
        public const Int32 SID_COLUMN_ID = 3;
        public const Int32 STATUS_COLUMN_ID = 4;
        public const Int32 TYPE_COLUMN_ID = 5;
        public const Int32 CRDATE_COLUMN_ID = 6;
        public const Int32 MODATE_COLUMN_ID = 7;
        public const Int32 DBNAME_COLUMN_ID = 8;
        public const Int32 LANG_COLUMN_ID = 9;
        public const Int32 PWDHASH_COLUMN_ID = 10;
    }
}
