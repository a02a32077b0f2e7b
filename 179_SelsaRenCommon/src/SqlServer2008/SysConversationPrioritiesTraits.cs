namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for conversation_priorities table
	/// </summary>
	public static class SysConversationPrioritiesTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[conversation_priorities]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -500;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"conversation_priorities";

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
		/// PRIORITY_ID column id
		/// </summary>
		public const int PRIORITY_ID_COLUMN_ID = 1;

		/// <summary>
		/// NAME column id
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// SERVICE_CONTRACT_ID column id
		/// </summary>
		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 3;

		/// <summary>
		/// LOCAL_SERVICE_ID column id
		/// </summary>
		public const int LOCAL_SERVICE_ID_COLUMN_ID = 4;

		/// <summary>
		/// REMOTE_SERVICE_NAME column id
		/// </summary>
		public const int REMOTE_SERVICE_NAME_COLUMN_ID = 5;

		/// <summary>
		/// PRIORITY column id
		/// </summary>
		public const int PRIORITY_COLUMN_ID = 6;
	}
}
