/*
 * Holds constant metadata for a TYPE "V" object: ID -141, all four flags false, and two column
 * ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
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
        /// <summary>
        /// MEMBERUID is 1 and GROUPUID is 2, the only ordinals.
        /// </summary>
        public const int MEMBERUID_COLUMN_ID = 1;
        public const int GROUPUID_COLUMN_ID = 2;
    }
}
