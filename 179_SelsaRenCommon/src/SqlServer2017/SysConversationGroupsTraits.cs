/*
 * Constants naming the catalog view [sys].[conversation_groups] and giving its identifier, type
 * code V and flags. They also give the 1-based ordinals of its three columns, from
 * CONVERSATION_GROUP_ID at 1 to IS_SYSTEM at 3.
 */
namespace SelsaRen.Common.SqlServer2017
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
