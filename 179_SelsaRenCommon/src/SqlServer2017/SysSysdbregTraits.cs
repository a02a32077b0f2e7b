/*
 * Holds constants for [sys].[sysdbreg]: identity, four flags all true, and positions 1 to 11.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysdbregTraits
    {
        public const string FULL_NAME = "[sys].[sysdbreg]";
        public const int ID = 28;
        public const string SCHEMA = "sys";
        public const string NAME = "sysdbreg";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// The column order matches SysSysdatabasesTraits only in part. ID and NAME are 1 and 2
        /// here, and CMPTLEVEL is 11 here against 10 there, so ordinals from one class cannot be
        /// used against the other object.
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
