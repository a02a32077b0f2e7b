/*
 * Constants identifying the [sys].[sysdevices] view and numbering its seven columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysdevicesTraits
    {
        public const string FULL_NAME = "[sys].[sysdevices]";
        /// <summary>
        /// Decimal -203, the most negative ID in this set.
        /// </summary>
        public const int ID = -0000000203;

        public const string SCHEMA = "sys";
        public const string NAME = "sysdevices";
        public const string TYPE = "V";
        /// <summary>
        /// Boolean is System.Boolean, the same type as bool, and is the reason the file imports
        /// System.
        /// </summary>
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals run 1 to 7 in declaration order with no gaps.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int SIZE_COLUMN_ID = 2;
        public const int LOW_COLUMN_ID = 3;
        public const int HIGH_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int CNTRLTYPE_COLUMN_ID = 6;
        public const int PHYNAME_COLUMN_ID = 7;
    }
}
