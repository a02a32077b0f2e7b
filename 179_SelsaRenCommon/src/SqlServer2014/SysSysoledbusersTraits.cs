/*
 * Constants for [sys].[sysoledbusers]: type code "V", negative object ID -207, all flags false,
 * and IDs for six columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysSysoledbusersTraits
    {
        public const string FULL_NAME = "[sys].[sysoledbusers]";
        public const int ID = -207;
        public const string SCHEMA = "sys";
        public const string NAME = "sysoledbusers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column IDs run 1 to 6, so CHANGEDATE_COLUMN_ID, the last, equals the number of columns
        /// listed.
        /// </summary>
        public const int RMTSRVID_COLUMN_ID = 1;
        public const int RMTLOGINAME_COLUMN_ID = 2;
        public const int RMTPASSWORD_COLUMN_ID = 3;
        public const int LOGINSID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int CHANGEDATE_COLUMN_ID = 6;
    }
}
