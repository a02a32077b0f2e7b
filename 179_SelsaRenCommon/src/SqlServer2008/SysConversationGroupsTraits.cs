namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for conversation_groups table
	/// </summary>
	public static class SysConversationGroupsTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[conversation_groups]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -446;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"conversation_groups";

		/// <summary>
		/// Table type
		/// </summary>
		public const string TYPE = @"V";

		/// <summary>
		/// Is Table System
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is Table 
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is Table Fake
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is it Table Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// CONVERSATION_GROUP_ID column id
		/// </summary>
		public const int CONVERSATION_GROUP_ID_COLUMN_ID = 1;

		/// <summary>
		/// SERVICE_ID column id
		/// </summary>
		public const int SERVICE_ID_COLUMN_ID = 2;

		/// <summary>
		/// IS_SYSTEM column id
		/// </summary>
		public const int IS_SYSTEM_COLUMN_ID = 3;
	}
}
