/*
 * Constants naming [sys].[dm_qn_subscriptions] and giving its seven columns ids 1 to 7; there is
 * no code to run.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmQnSubscriptionsTraits
    {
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
        /// Holds the id of the column called ID, value 1, and is separate from the class-level ID
        /// constant above.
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
