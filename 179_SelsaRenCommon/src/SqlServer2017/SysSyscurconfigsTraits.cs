/*
 * Holds constants for the [sys].[syscurconfigs] view: identity with ID -197, four flags all false,
 * and four column ordinals identical to those in SysSysconfiguresTraits. In both views, reading by
 * position finds VALUE at 1 and STATUS at 4.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSyscurconfigsTraits
    {
        public const string FULL_NAME = "[sys].[syscurconfigs]";
        public const int ID = -197;
        public const string SCHEMA = "sys";
        public const string NAME = "syscurconfigs";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int VALUE_COLUMN_ID = 1;
        public const int CONFIG_COLUMN_ID = 2;
        public const int COMMENT_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
    }
}
