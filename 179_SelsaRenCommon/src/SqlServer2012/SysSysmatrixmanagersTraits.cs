/*
 * Public constants name one "S"-typed catalog object and give its ID, four true flags and six
 * column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysmatrixmanagersTraits
    {
        public const string FULL_NAME = "[sys].[sysmatrixmanagers]";
        /// <summary>
        /// 0x4D is decimal 77.
        /// </summary>
        public const int ID = 0x4D;
        public const string SCHEMA = "sys";
        public const string NAME = "sysmatrixmanagers";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int BRICK_ID_COLUMN_ID = 1;
        public const int MANAGER_ID_COLUMN_ID = 2;
        public const int MANAGER_ROLE_COLUMN_ID = 3;
        /// <summary>
        /// MINOR_VERSION comes before MAJOR_VERSION, at 4 and 5.
        /// </summary>
        public const int MINOR_VERSION_COLUMN_ID = 4;
        public const int MAJOR_VERSION_COLUMN_ID = 5;
        /// <summary>
        /// GENERATION_ID at 6 is the last ordinal.
        /// </summary>
        public const int GENERATION_ID_COLUMN_ID = 6;
    }
}
