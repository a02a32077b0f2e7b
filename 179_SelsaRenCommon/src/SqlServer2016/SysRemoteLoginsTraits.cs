/*
 * Records constants for [sys].[remote_logins]: its names, a negative ID, the type code "V", four
 * category flags that are all false, and four column positions numbered 1 to 4 in declaration
 * order.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysRemoteLoginsTraits
    {
        public const string FULL_NAME = "[sys].[remote_logins]";
        public const int ID = -221;
        public const string SCHEMA = "sys";
        public const string NAME = "remote_logins";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// No other class shown here declares SERVER_ID_COLUMN_ID.
        /// </summary>
        public const int SERVER_ID_COLUMN_ID = 1;
        public const int REMOTE_NAME_COLUMN_ID = 2;
        public const int LOCAL_PRINCIPAL_ID_COLUMN_ID = 3;
        public const int MODIFY_DATE_COLUMN_ID = 4;
    }
}
