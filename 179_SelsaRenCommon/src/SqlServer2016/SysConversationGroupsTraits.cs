/*
 * Names the sys.conversation_groups view and gives the ordinals of its three columns.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysConversationGroupsTraits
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
		/// <summary>
		/// IS_SYSTEM is ordinal 3 here but 27 in SysConversationEndpointsTraits.
		/// </summary>
		public const int CONVERSATION_GROUP_ID_COLUMN_ID = 1;
		public const int SERVICE_ID_COLUMN_ID = 2;
		public const int IS_SYSTEM_COLUMN_ID = 3;
	} // class SysConversationGroupsTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
