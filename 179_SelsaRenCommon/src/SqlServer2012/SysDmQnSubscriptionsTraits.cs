/*
 * Names the sys.dm_qn_subscriptions view by schema, name, type code and a fixed ID, and numbers
 * its seven columns from 1 to 7.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmQnSubscriptionsTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_qn_subscriptions]";
        public const int ID = -948333171;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_qn_subscriptions";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// ID_COLUMN_ID is column number 1. It is separate from the class-level ID constant, which
        /// identifies the view itself.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int DATABASE_ID_COLUMN_ID = 2;
        public const int SID_COLUMN_ID = 3;
        public const int OBJECT_ID_COLUMN_ID = 4;
        public const int CREATED_COLUMN_ID = 5;
        public const int TIMEOUT_COLUMN_ID = 6;
        public const int STATUS_COLUMN_ID = 7;
    }
}
