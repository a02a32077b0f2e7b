/*
 * Constants identifying the [sys].[sysdbreg] system table and numbering its eleven columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysdbregTraits
    {
        public const string FULL_NAME = "[sys].[sysdbreg]";
        /// <summary>
        /// Decimal 28; the plus sign and zero padding leave the value unchanged.
        /// </summary>
        public const int ID = +0000000028;

        public const string SCHEMA = "sys";
        public const string NAME = "sysdbreg";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals run 1 to 11 in an order unlike SysSysdatabasesTraits, for example CMPTLEVEL is
        /// 11 here and 10 there, so ordinals are not interchangeable between the two.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int SID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int STATUS2_COLUMN_ID = 5;
        public const int CATEGORY_COLUMN_ID = 6;
        public const int CRDATE_COLUMN_ID = 7;
        public const int MODIFIED_COLUMN_ID = 8;
        public const int SVCBRKRGUID_COLUMN_ID = 9;
        public const int SCOPE_COLUMN_ID = 10;
        public const int CMPTLEVEL_COLUMN_ID = 11;
    }
}
