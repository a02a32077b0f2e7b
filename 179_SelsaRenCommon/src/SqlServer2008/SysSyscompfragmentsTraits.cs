/*
 * Constants for the [sys].[syscompfragments] system table: its name parts, positive ID, type "S",
 * four classification flags and eight column ordinals.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSyscompfragmentsTraits
    {
        public const string FULL_NAME = "[sys].[syscompfragments]";
        public const int ID = +0000000082;

        public const string SCHEMA = "sys";
        public const string NAME = "syscompfragments";
        public const string TYPE = "S";
        /// <summary>
        /// All four flags are true here, while every view traits class in this set sets all four
        /// false.
        /// </summary>
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Being const, these ordinals are copied into calling assemblies at compile time, so
        /// renumbering one requires rebuilding every assembly that reads it.
        /// </summary>
        public const int CPRELID_COLUMN_ID = 1;
        public const int FRAGID_COLUMN_ID = 2;
        public const int FRAGOBJID_COLUMN_ID = 3;
        public const int TS_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int DATASIZE_COLUMN_ID = 6;
        public const int ITEMCNT_COLUMN_ID = 7;
        public const int ROWCNT_COLUMN_ID = 8;
    }
}
