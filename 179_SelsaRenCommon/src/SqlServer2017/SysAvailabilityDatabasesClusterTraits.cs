/*
 * Names the view sys.availability_databases_cluster and numbers its four columns 1 to 4, for code
 * that addresses it by name, object id or ordinal.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysAvailabilityDatabasesClusterTraits
    {
        public const string FULL_NAME = "[sys].[availability_databases_cluster]";
        /// <summary>
        /// Negative, like the other ID constants here, so keep it in a signed int when storing or
        /// comparing.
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
