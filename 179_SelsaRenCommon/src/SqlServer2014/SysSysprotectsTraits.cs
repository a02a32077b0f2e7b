/*
 * Constants for [sys].[sysprotects], type "V" with object ID -137 and every flag false, and IDs 1
 * to 6 for its columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysSysprotectsTraits
    {
        public const string FULL_NAME = "[sys].[sysprotects]";
        public const int ID = -137;
        public const string SCHEMA = "sys";
        public const string NAME = "sysprotects";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int ID_COLUMN_ID = 1;
        /// <summary>
        /// This class has UID_COLUMN_ID at 2, where SysSyspermissionsTraits has GRANTEE_COLUMN_ID
        /// at the same ID.
        /// </summary>
        public const int UID_COLUMN_ID = 2;
        public const int ACTION_COLUMN_ID = 3;
        public const int PROTECTTYPE_COLUMN_ID = 4;
        public const int COLUMNS_COLUMN_ID = 5;
        public const int GRANTOR_COLUMN_ID = 6;
    }
}
