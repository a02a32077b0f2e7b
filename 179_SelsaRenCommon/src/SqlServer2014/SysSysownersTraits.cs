/*
 * Constants for the system table [sys].[sysowners], object ID 27, type "S" with all four flags
 * true, and the IDs of its ten columns, numbered 1 to 10 in order.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysSysownersTraits
    {
        /// <summary>
        /// FULL_NAME must stay equal to "[" + SCHEMA + "].[" + NAME + "]", since nothing here
        /// derives one from the other.
        /// </summary>
        public const string FULL_NAME = "[sys].[sysowners]";
        public const int ID = 27;
        public const string SCHEMA = "sys";
        public const string NAME = "sysowners";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int SID_COLUMN_ID = 4;
        public const int PASSWORD_COLUMN_ID = 5;
        public const int DFLTSCH_COLUMN_ID = 6;
        public const int STATUS_COLUMN_ID = 7;
        public const int CREATED_COLUMN_ID = 8;
        public const int MODIFIED_COLUMN_ID = 9;
        public const int DEFLANGUAGE_COLUMN_ID = 10;
    }
}
