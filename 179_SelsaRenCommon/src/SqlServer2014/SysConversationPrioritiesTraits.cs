/*
 * Provides the identity constants of the sys.conversation_priorities catalog view and ordinals 1
 * to 6 for its columns. Two columns have similar names: PRIORITY_ID at 1 and PRIORITY at 6 are
 * distinct positions, so picking the wrong constant reads a different column with no compile-time
 * warning.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysConversationPrioritiesTraits
	{
		public const string FULL_NAME                = "[sys].[conversation_priorities]";
		public const int    ID                       = -500;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "conversation_priorities";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		public const int PRIORITY_ID_COLUMN_ID                   = 1;
		public const int NAME_COLUMN_ID                          = 2;
		public const int SERVICE_CONTRACT_ID_COLUMN_ID           = 3;
		public const int LOCAL_SERVICE_ID_COLUMN_ID              = 4;
		public const int REMOTE_SERVICE_NAME_COLUMN_ID           = 5;
		public const int PRIORITY_COLUMN_ID                      = 6;
	}
}
