/*
 * Constants for the [sys].[sysmessages] view: object ID -206, type "V" with all four flags false,
 * and ordinals 1 to 5 for ERROR through MSGLANGID.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysmessagesTraits
    {
        public const string FULL_NAME = "[sys].[sysmessages]";
        /// <summary>
        /// As with each "V" class beside it, the ID is negative, while the "S" classes use positive
        /// IDs.
        /// </summary>
        public const int ID = -206;
        public const string SCHEMA = "sys";
        public const string NAME = "sysmessages";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int ERROR_COLUMN_ID = 1;
        public const int SEVERITY_COLUMN_ID = 2;
        public const int DLEVEL_COLUMN_ID = 3;
        public const int DESCRIPTION_COLUMN_ID = 4;
        public const int MSGLANGID_COLUMN_ID = 5;
    }
}
