/*
 * Gives the sys.availability_databases_cluster view a fixed name and numbers its four columns from
 * 1.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysAvailabilityDatabasesClusterTraits
    {
        public const string FULL_NAME = "[sys].[availability_databases_cluster]";
        /// <summary>
        /// A large negative value, unlike the small ones such as -101 in the sys.all_* classes. It
        /// still fits in int, whose minimum is -2147483648.
        /// </summary>
        public const int ID = -427423982;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_databases_cluster";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int GROUP_ID_COLUMN_ID = 1;
        public const int GROUP_DATABASE_ID_COLUMN_ID = 2;
        public const int DATABASE_NAME_COLUMN_ID = 3;
        public const int TRUNCATION_LSN_COLUMN_ID = 4;
    }
}
