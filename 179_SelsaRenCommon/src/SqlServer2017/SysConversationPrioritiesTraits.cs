/*
 * Fixed description of [sys].[conversation_priorities]: its name parts, identifier -500, view type
 * code and flags, then column ordinals 1 through 6 in the view's column order.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysConversationPrioritiesTraits
    {
        public const string FULL_NAME = "[sys].[conversation_priorities]";
        public const int ID = -500;
        public const string SCHEMA = "sys";
        public const string NAME = "conversation_priorities";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals start at 1 and run without gaps, so PRIORITY at 6 equals the number of listed
        /// columns; inserting a column shifts every later value.
        /// </summary>
        public const int PRIORITY_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 3;
        public const int LOCAL_SERVICE_ID_COLUMN_ID = 4;
        public const int REMOTE_SERVICE_NAME_COLUMN_ID = 5;
        public const int PRIORITY_COLUMN_ID = 6;
    }
}
