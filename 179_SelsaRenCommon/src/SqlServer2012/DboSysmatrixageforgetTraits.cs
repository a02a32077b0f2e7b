/*
 * Describes [dbo].[sysmatrixageforget]. It is the only class in this set with TYPE "S" and with
 * all four IS_ flags set to true; every other class sets them to false.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class DboSysmatrixageforgetTraits
    {
        public const string FULL_NAME = "[dbo].[sysmatrixageforget]";
        public const int ID = 83;
        public const string SCHEMA = "dbo";
        public const string NAME = "sysmatrixageforget";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Seven column ordinals follow, from USAGE at 1 to OFFLINE_AGE at 7.
        /// </summary>
        public const int USAGE_COLUMN_ID = 1;
        public const int BRICK_ID_COLUMN_ID = 2;
        public const int DATABASE_ID_COLUMN_ID = 3;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 4;
        public const int PERSISTED_AGE_COLUMN_ID = 5;
        public const int MIN_XACT_BEGIN_AGE_COLUMN_ID = 6;
        public const int OFFLINE_AGE_COLUMN_ID = 7;
    } //class
} //namespace
