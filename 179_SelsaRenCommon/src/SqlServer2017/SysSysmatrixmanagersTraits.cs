/*
 * Constants describing [sys].[sysmatrixmanagers]: object ID 77, type code "S" with every flag
 * true, and six column ordinals. FULL_NAME repeats SCHEMA and NAME as separate literals, so
 * renaming either means editing both.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysmatrixmanagersTraits
    {
        public const string FULL_NAME = "[sys].[sysmatrixmanagers]";
        public const int ID = 77;
        public const string SCHEMA = "sys";
        public const string NAME = "sysmatrixmanagers";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals count from 1 to 6 in declaration order.
        /// </summary>
        public const int BRICK_ID_COLUMN_ID = 1;
        public const int MANAGER_ID_COLUMN_ID = 2;
        public const int MANAGER_ROLE_COLUMN_ID = 3;
        public const int MINOR_VERSION_COLUMN_ID = 4;
        public const int MAJOR_VERSION_COLUMN_ID = 5;
        public const int GENERATION_ID_COLUMN_ID = 6;
    }
}
