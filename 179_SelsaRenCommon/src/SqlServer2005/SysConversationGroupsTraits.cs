/*
 * Holds constants for the sys.conversation_groups view: bracketed full name, schema, name,
 * negative ID, view type code, four flags and three column positions, CONVERSATION_GROUP_ID at 1,
 * SERVICE_ID at 2 and IS_SYSTEM at 3.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysConversationGroupsTraits
    {
        public const string FULL_NAME = "[sys].[conversation_groups]";

        public const int ID = -446;

        public const string SCHEMA = "sys";

        public const string NAME = "conversation_groups";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int CONVERSATION_GROUP_ID_COLUMN_ID = 1;

        public const int SERVICE_ID_COLUMN_ID = 2;

        public const int IS_SYSTEM_COLUMN_ID = 3;
    }
}
