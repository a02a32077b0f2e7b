/*
 * Constants for the [sys].[sysmembers] view: object ID -141, type code "V" with all four table
 * flags false, and two 1-based column ordinals, MEMBERUID at 1 and GROUPUID at 2.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysmembersTraits
    {
        public const string FULL_NAME = "[sys].[sysmembers]";
        public const int ID = -141;
        public const string SCHEMA = "sys";
        public const string NAME = "sysmembers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int MEMBERUID_COLUMN_ID = 1;
        public const int GROUPUID_COLUMN_ID = 2;
    }
}
