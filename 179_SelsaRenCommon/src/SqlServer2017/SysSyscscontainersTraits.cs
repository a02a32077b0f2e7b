/*
 * Describes the [sys].[syscscontainers] view with constants: identity, four flags all false, and
 * positions 1 to 3 for its three columns. Its ID is negative like those of the other "V" entries
 * and fits in an int.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSyscscontainersTraits
    {
        public const string FULL_NAME = "[sys].[syscscontainers]";
        public const int ID = -292564105;
        public const string SCHEMA = "sys";
        public const string NAME = "syscscontainers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int BLOB_CONTAINER_ID_COLUMN_ID = 1;
        public const int BLOB_CONTAINER_URL_COLUMN_ID = 2;
        public const int BLOB_CONTAINER_TYPE_COLUMN_ID = 3;
    }
}
