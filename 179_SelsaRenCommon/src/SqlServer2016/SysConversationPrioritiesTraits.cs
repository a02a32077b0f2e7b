/*
 * Constants for the sys.conversation_priorities view: its names, the view type code, the kind
 * flags and six column ordinals.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysConversationPrioritiesTraits
	{
		/// <summary>
		/// The full name is "[sys].[conversation_priorities]", built from SCHEMA and NAME each in
		/// brackets.
		/// </summary>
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
		/// PRIORITY_ID at 1 and PRIORITY at 6 are two separate columns.
		/// </summary>
		public const int PRIORITY_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 3;
		public const int LOCAL_SERVICE_ID_COLUMN_ID = 4;
		public const int REMOTE_SERVICE_NAME_COLUMN_ID = 5;
		public const int PRIORITY_COLUMN_ID = 6;
	} // class SysConversationPrioritiesTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
