/*
 * Names the sys.conversation_groups catalog view through constants and gives the 1-based ordinals
 * of its three columns. CONVERSATION_GROUP_ID sits at 1 here, the same column name that sits at
 * position 5 in SysConversationEndpointsTraits.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysConversationGroupsTraits
	{
		public const string FULL_NAME                = "[sys].[conversation_groups]";
		public const int    ID                       = -446;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "conversation_groups";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		public const int CONVERSATION_GROUP_ID_COLUMN_ID         = 1;
		public const int SERVICE_ID_COLUMN_ID                    = 2;
		public const int IS_SYSTEM_COLUMN_ID                     = 3;
	}
}
