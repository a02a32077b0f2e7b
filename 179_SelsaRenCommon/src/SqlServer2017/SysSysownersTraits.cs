/*
 * Constants for [sys].[sysowners]: object ID 27, type code "S" with all four flags true, and
 * ordinals 1 to 10 for its columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysownersTraits
    {
        public const string FULL_NAME = "[sys].[sysowners]";
        public const int ID = 27;
        public const string SCHEMA = "sys";
        public const string NAME = "sysowners";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// ID leads at 1 and NAME follows at 2, the reverse of the [sys].[sysobjects] order.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int SID_COLUMN_ID = 4;
        public const int PASSWORD_COLUMN_ID = 5;
        public const int DFLTSCH_COLUMN_ID = 6;
        public const int STATUS_COLUMN_ID = 7;
        public const int CREATED_COLUMN_ID = 8;
        public const int MODIFIED_COLUMN_ID = 9;
        /// <summary>
        /// DEFLANGUAGE is the last column, at 10.
        /// </summary>
        public const int DEFLANGUAGE_COLUMN_ID = 10;
    }
}
